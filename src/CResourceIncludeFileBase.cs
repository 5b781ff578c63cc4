using System;

public class CResourceIncludeFileBase
{
	private string m_path;

	public CResourceIncludeFileBase(string path)
	{
		m_path = path;
	}

	/// <summary>
	/// Path relative to the site root, without a leading slash.
	/// </summary>
	public string Path
	{
		get { return m_path; }
	}
}
