using System;
using System.Web;
using System.Configuration;
using System.Collections.Generic;
using System.Collections.Specialized;

public static class CUtils
{
	/// <summary>
	/// Resolves the application tokens: the site's root URL, the assembly version and the project
	/// settings.
	/// </summary>
	public static string ReplaceApplicationTokens(string text)
	{
		NameValueCollection settings = ConfigurationManager.AppSettings;
		return text
			.Replace("<SITE_URL>", VirtualPathUtility.ToAbsolute("~/"))
			.Replace("<APP_VERSION>", typeof(CUtils).Assembly.GetName().Version.ToString())
			.Replace("<PROJECT_CACHE_VERSION>", settings["ProjectCacheVersion"])
			.Replace("<SKIN_NAME>", settings["SkinName"])
			.Replace("<PROJECT_NO>", settings["ProjectNo"]);
	}

	/// <summary>
	/// The comma-separated values of a setting, trimmed, with blanks skipped.
	/// </summary>
	public static List<string> SplitSetting(string key)
	{
		List<string> values = new List<string>();
		foreach (string value in (ConfigurationManager.AppSettings[key] ?? "").Split(','))
		{
			if (value.Trim().Length > 0)
			{
				values.Add(value.Trim());
			}
		}
		return values;
	}
}
