using System;
using System.Collections.Generic;

public class CProjectHandler
{
	/// <summary>
	/// Reads the GlobalIncludeFiles setting, comma-separated paths relative to the site root, on
	/// every call, so each caller gets a list of its own.
	/// </summary>
	public List<CResourceIncludeFileBase> GetGlobalIncludeFiles()
	{
		List<CResourceIncludeFileBase> files = new List<CResourceIncludeFileBase>();
		foreach (string path in CUtils.SplitSetting("GlobalIncludeFiles"))
		{
			files.Add(new CResourceIncludeFileBase(path));
		}
		return files;
	}
}
