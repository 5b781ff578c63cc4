using System;
using System.Web.UI;

public class CMasterPage : MasterPage
{
	/// <summary>
	/// True when the request asks for the reduced header with format=minimal in its query string.
	/// </summary>
	public bool IsMinimalFormat
	{
		get { return Request.QueryString["format"] == "minimal"; }
	}
}
