using System;
using System.Collections.Generic;
using System.Collections.Specialized;

public static class HttpFileHandler
{
	/// <summary>
	/// Builds a script tag for each .js file when includeScripts is set and a link tag for each .css
	/// file when includeStylesheets is set. The tokens stay raw for the caller to resolve.
	/// </summary>
	public static string GetGlobalIncludeResourceContent(bool includeScripts, List<CResourceIncludeFileBase> files, bool includeStylesheets, string relativePrefix)
	{
		System.Text.StringBuilder sb = new System.Text.StringBuilder();
		foreach (CResourceIncludeFileBase file in files)
		{
			string url = relativePrefix + file.Path + "?v=<APP_VERSION>&pc=<PROJECT_CACHE_VERSION>";
			if (includeScripts && file.Path.EndsWith(".js", StringComparison.OrdinalIgnoreCase))
			{
				sb.AppendLine("<script type=\"text/javascript\" language=\"javascript\" src=\"" + url + "\"></script>");
			}
			else if (includeStylesheets && file.Path.EndsWith(".css", StringComparison.OrdinalIgnoreCase))
			{
				sb.AppendLine("<link rel=\"Stylesheet\" type=\"text/css\" href=\"" + url + "\" />");
			}
		}
		return sb.ToString();
	}

	/// <summary>
	/// Sets &lt;TOKEN_PLUGINS_SCRIPT&gt; to a script tag for each plugin named in the Plugins setting.
	/// </summary>
	public static void PopulatePluginResourceTokens(NameValueCollection tokens)
	{
		System.Text.StringBuilder sb = new System.Text.StringBuilder();
		foreach (string name in CUtils.SplitSetting("Plugins"))
		{
			sb.AppendLine("<script type=\"text/javascript\" language=\"javascript\" src=\"<SITE_URL>javascript/plugins/" + name + ".js?v=<APP_VERSION>&pc=<PROJECT_CACHE_VERSION>\"></script>");
		}
		tokens["<TOKEN_PLUGINS_SCRIPT>"] = sb.ToString();
	}
}
