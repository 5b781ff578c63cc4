/*
 * Builds the script and stylesheet tags for the page head and puts them into the ltHeader literal.
 * Page_Load first records whether the request comes from Internet Explorer older than version 9.
 * OnPreRender then calls getExtFilesHTML, which reads that flag. getExtFilesHTML writes either a
 * short list of tags through the appendScript and appendStylesheet helpers or a longer list of
 * hand-written tags. Every tag keeps placeholder tokens such as <SITE_URL> and <APP_VERSION>, and
 * the whole string goes through CUtils.ReplaceApplicationTokens once at the end.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Collections.Specialized;
using System.Collections.Generic;

public partial class Base_Base : CMasterPage
{
	/// <summary>
	/// Set only by Page_Load and read only by getExtFilesHTML in the full branch, where it adds the
	/// es5-shim tag. It keeps its default of false unless the browser check below passes.
	/// </summary>
	private bool m_includeIEShim;
	protected void Page_Load(object sender, EventArgs e)
	{
		// The name comparison is an exact, case-sensitive string match. With "IE" and MajorVersion
		// 8 the flag is set; with MajorVersion 9 it is not.
		if (Request.Browser.Browser == "IE" && Request.Browser.MajorVersion < 9)
		{
			m_includeIEShim = true;
		}
	}

	protected override void OnPreRender(EventArgs e)
	{
		// Page_Load runs before PreRender, so m_includeIEShim is already decided here. The text is
		// assigned before base.OnPreRender, so the base class's PreRender work sees the finished
		// header.
		ltHeader.Text = getExtFilesHTML();
		base.OnPreRender(e);
	}

	/// <summary>
	/// Returns one newline-separated block of tags in a fixed order. Browsers run plain script tags
	/// in document order, so moving a line changes which globals exist when a later file runs. For
	/// example, the jQuery plugins come after jquery-1.9.1.min.js, and util.js comes after
	/// constants.js and DYNAMIC_22.
	/// </summary>
	private string getExtFilesHTML()
	{
		System.Text.StringBuilder sb = new System.Text.StringBuilder();

		NameValueCollection pluginTokens = new NameValueCollection();


		// IsMinimalFormat comes from CMasterPage. When it is true, only the core libraries,
		// global.css and the skin stylesheet are written, and no plugin or global-include content
		// is added.
		if (IsMinimalFormat)
		{
			appendScript(sb, "javascript/general/jquery-1.9.1.min.js");
			appendScript(sb, "javascript/general/json2.js");
			appendScript(sb, "javascript/general/modernizr.custom.min.js");
			appendScript(sb, "javascript/general/jquery.debounce-1.0.5.js");
			appendScript(sb, "javascript/general/jquery.url.js");
			appendScript(sb, "javascript/global/constants.js");
			appendScript(sb, "DYNAMIC_22.generated", "Generated Entities JS (preprocess)");
			appendScript(sb, "javascript/global/util.js");
			appendScript(sb, "DYNAMIC_20.generated", "Generated Entities JS");
			appendStylesheet(sb, "style/global/global.css");
			appendStylesheet(sb, "style/skin/<SKIN_NAME>/private.css");
		}
		else
		{
			// The shim tag is written first so that it runs before any other script on the page.
			if (m_includeIEShim)
			{
				sb.AppendLine("<script type=\"text/javascript\" language=\"javascript\" src=\"<SITE_URL>javascript/general/es5-shim.min.js?v=<APP_VERSION>&pc=<PROJECT_CACHE_VERSION>\"></script>");
			}
			sb.AppendLine("<script type=\"text/javascript\" language=\"javascript\" src=\"<SITE_URL>javascript/general/jquery-1.9.1.min.js?v=<APP_VERSION>&pc=<PROJECT_CACHE_VERSION>\"></script>");
			sb.AppendLine("<script type=\"text/javascript\" language=\"javascript\" src=\"<SITE_URL>javascript/general/json2.js?v=<APP_VERSION>&pc=<PROJECT_CACHE_VERSION>\"></script>");
			sb.AppendLine("<script type=\"text/javascript\" language=\"javascript\" src=\"<SITE_URL>javascript/general/jquery.noty.packaged.min.js?v=<APP_VERSION>&pc=<PROJECT_CACHE_VERSION>\"></script>");
			sb.AppendLine("<script type=\"text/javascript\" language=\"javascript\" src=\"<SITE_URL>javascript/general/jquery.noty.default-theme.js?v=<APP_VERSION>&pc=<PROJECT_CACHE_VERSION>\"></script>");
			sb.AppendLine("<script type=\"text/javascript\" language=\"javascript\" src=\"<SITE_URL>javascript/general/modernizr.custom.min.js?v=<APP_VERSION>&pc=<PROJECT_CACHE_VERSION>\"></script>");
			sb.AppendLine("<script type=\"text/javascript\" language=\"javascript\" src=\"<SITE_URL>javascript/general/jquery.mobile-1.3.1.min.js?v=<APP_VERSION>&pc=<PROJECT_CACHE_VERSION>\"></script>");
			sb.AppendLine("<script type=\"text/javascript\" language=\"javascript\" src=\"<SITE_URL>javascript/general/colorpicker.js?v=<APP_VERSION>&pc=<PROJECT_CACHE_VERSION>\"></script>");
			sb.AppendLine("<script type=\"text/javascript\" language=\"javascript\" src=\"<SITE_URL>javascript/general/jquery.debounce-1.0.5.js?v=<APP_VERSION>&pc=<PROJECT_CACHE_VERSION>\"></script>");
			sb.AppendLine("<script type=\"text/javascript\" language=\"javascript\" src=\"<SITE_URL>javascript/general/jquery-sortable-lite.js?v=<APP_VERSION>&pc=<PROJECT_CACHE_VERSION>\"></script>");
			sb.AppendLine("<script type=\"text/javascript\" language=\"javascript\" src=\"<SITE_URL>javascript/general/jquery.sortable.min.js?v=<APP_VERSION>&pc=<PROJECT_CACHE_VERSION>\"></script>");
			sb.AppendLine("<script type=\"text/javascript\" language=\"javascript\" src=\"<SITE_URL>javascript/general/tinycolor.js?v=<APP_VERSION>&pc=<PROJECT_CACHE_VERSION>\"></script>");
			sb.AppendLine("<script type=\"text/javascript\" language=\"javascript\" src=\"<SITE_URL>javascript/general/printThis.js?v=<APP_VERSION>&pc=<PROJECT_CACHE_VERSION>\"></script>");
			sb.AppendLine("<script type=\"text/javascript\" language=\"javascript\" src=\"<SITE_URL>javascript/general/FWDUltimate3DCarousel.js?v=<APP_VERSION>&pc=<PROJECT_CACHE_VERSION>\"></script>");
			sb.AppendLine("<script type=\"text/javascript\" language=\"javascript\" src=\"<SITE_URL>javascript/general/jquery.url.js?v=<APP_VERSION>&pc=<PROJECT_CACHE_VERSION>\"></script>");
			sb.AppendLine("<script type=\"text/javascript\" language=\"javascript\" src=\"<SITE_URL>javascript/general/jquery.blockUI.js?v=<APP_VERSION>&pc=<PROJECT_CACHE_VERSION>\"></script>");
			sb.AppendLine("<script type=\"text/javascript\" language=\"javascript\" src=\"<SITE_URL>javascript/general/date-format.js?v=<APP_VERSION>&pc=<PROJECT_CACHE_VERSION>\"></script>");
			sb.AppendLine("<script type=\"text/javascript\" language=\"javascript\" src=\"<SITE_URL>javascript/general/moment.min.js?v=<APP_VERSION>&pc=<PROJECT_CACHE_VERSION>\"></script>");
			// The project's global include files are turned into markup by HttpFileHandler. That
			// markup sits after the general libraries and before constants.js, so it can rely on
			// jQuery and the other files listed above it.
			List<CResourceIncludeFileBase> globalIncludeFiles = CAppManager.ProjectHandler.GetGlobalIncludeFiles();
			sb.AppendLine(HttpFileHandler.GetGlobalIncludeResourceContent(true, globalIncludeFiles, false, "../"));
			sb.AppendLine("<script type=\"text/javascript\" language=\"javascript\" src=\"<SITE_URL>javascript/global/constants.js?v=<APP_VERSION>&pc=<PROJECT_CACHE_VERSION>\"></script>");
			sb.AppendLine("<script type=\"text/javascript\" language=\"javascript\" src=\"DYNAMIC_22.generated?v=<APP_VERSION>&pc=<PROJECT_CACHE_VERSION>\"></script>    <!--Generated Entities JS (preprocess)-->");
			sb.AppendLine("<script type=\"text/javascript\" language=\"javascript\" src=\"<SITE_URL>javascript/global/util.js?v=<APP_VERSION>&pc=<PROJECT_CACHE_VERSION>\"></script>");
			sb.AppendLine("<script type=\"text/javascript\" language=\"javascript\" src=\"<SITE_URL>javascript/global/cache.js?v=<APP_VERSION>&pc=<PROJECT_CACHE_VERSION>\"></script>");
			sb.AppendLine("<script type=\"text/javascript\" language=\"javascript\" src=\"<SITE_URL>javascript/global/external.js?v=<APP_VERSION>&pc=<PROJECT_CACHE_VERSION>\"></script>");
			sb.AppendLine("<script type=\"text/javascript\" language=\"javascript\" src=\"<SITE_URL>javascript/global/model.js?v=<APP_VERSION>&pc=<PROJECT_CACHE_VERSION>\"></script>");
			sb.AppendLine("<script type=\"text/javascript\" language=\"javascript\" src=\"DYNAMIC_20.generated?v=<APP_VERSION>&pc=<PROJECT_CACHE_VERSION>\"></script>    <!--Generated Entities JS-->");
			sb.AppendLine("<script type=\"text/javascript\" language=\"javascript\" src=\"DYNAMIC_30.generated?v=<APP_VERSION>&pc=<PROJECT_CACHE_VERSION>\"></script>    <!--Generated WebService definitions JS-->");
			sb.AppendLine("<script type=\"text/javascript\" language=\"javascript\" src=\"<SITE_URL>javascript/global/module.js?v=<APP_VERSION>&pc=<PROJECT_CACHE_VERSION>\"></script>");
			sb.AppendLine("<script type=\"text/javascript\" language=\"javascript\" src=\"<SITE_URL>javascript/global/global.js?v=<APP_VERSION>&pc=<PROJECT_CACHE_VERSION>\"></script>");
			sb.AppendLine("<script type=\"text/javascript\" language=\"javascript\" src=\"<SITE_URL>javascript/global/usercontrols.js?v=<APP_VERSION>&pc=<PROJECT_CACHE_VERSION>\"></script>");
			sb.AppendLine("<script type=\"text/javascript\" language=\"javascript\" src=\"<SITE_URL>javascript/global/renderer.js?v=<APP_VERSION>&pc=<PROJECT_CACHE_VERSION>\"></script>");
			// pluginTokens is filled only on this branch.
			HttpFileHandler.PopulatePluginResourceTokens(pluginTokens);
			// If HttpFileHandler adds no entry under this key, the NameValueCollection indexer
			// returns null. AppendLine(null) then writes only a line break, so the page still
			// renders.
			sb.AppendLine(pluginTokens["<TOKEN_PLUGINS_SCRIPT>"]);
			// The project's private script comes after all global and plugin scripts. Its path
			// also holds the <PROJECT_NO> token, which is left for the final token replacement.
			sb.AppendLine("<script type=\"text/javascript\" language=\"javascript\" src=\"<SITE_URL>javascript/private/<PROJECT_NO>/private.js?v=<APP_VERSION>&pc=<PROJECT_CACHE_VERSION>\"></script>");
			sb.AppendLine("<link rel=\"Stylesheet\" type=\"text/css\" href=\"<SITE_URL>style/general/jquery.mobile-1.3.1.min.css?v=<APP_VERSION>&pc=<PROJECT_CACHE_VERSION>\" />");
			sb.AppendLine("<link rel=\"Stylesheet\" type=\"text/css\" href=\"<SITE_URL>style/general/verticalSlider.css?v=<APP_VERSION>&pc=<PROJECT_CACHE_VERSION>\" />");
			sb.AppendLine("<link rel=\"Stylesheet\" type=\"text/css\" href=\"<SITE_URL>style/general/noty-buttons.css?v=<APP_VERSION>&pc=<PROJECT_CACHE_VERSION>\" />    ");
			sb.AppendLine("<link rel=\"Stylesheet\" type=\"text/css\" href=\"<SITE_URL>style/general/rateit.css?v=<APP_VERSION>&pc=<PROJECT_CACHE_VERSION>\" />    ");
			sb.AppendLine("<link rel=\"Stylesheet\" type=\"text/css\" href=\"<SITE_URL>style/general/colorpicker.css?v=<APP_VERSION>&pc=<PROJECT_CACHE_VERSION>\" />    ");
			sb.AppendLine("<link rel=\"Stylesheet\" type=\"text/css\" href=\"<SITE_URL>style/global/global.css?v=<APP_VERSION>&pc=<PROJECT_CACHE_VERSION>\" />");
			sb.AppendLine("<link rel=\"Stylesheet\" type=\"text/css\" href=\"<SITE_URL>style/skin/<SKIN_NAME>/private.css?v=<APP_VERSION>&pc=<PROJECT_CACHE_VERSION>\" />");
		}

		// All tokens in both branches are left unresolved until this single call, so new tags
		// should use the same token forms.
		return CUtils.ReplaceApplicationTokens(sb.ToString());
	}

	private void appendScript(System.Text.StringBuilder sb, string relativePath)
	{
		// Passes a null comment, so no HTML comment is written after the tag.
		appendScript(sb, relativePath, null);
	}

	/// <summary>
	/// Writes one script tag whose src is &lt;SITE_URL&gt; plus relativePath plus the version
	/// query. When comment is not null, an HTML comment follows the closing tag on the same line.
	/// </summary>
	private void appendScript(System.Text.StringBuilder sb, string relativePath, string comment)
	{
		if (comment != null)
		{
			// A null comment stays null and joins the format string as an empty string.
			comment = "<!--" + comment + "-->";
		}
		// The comment is joined to the format string before string.Format runs, so any braces in
		// comment text would be read as format items. For example, relativePath
		// "javascript/global/util.js" gives
		// src="<SITE_URL>javascript/global/util.js?v=<APP_VERSION>&pc=<PROJECT_CACHE_VERSION>".
		sb.AppendLine(string.Format("<script type=\"{0}\" language=\"{1}\" src=\"<SITE_URL>{2}?v=<APP_VERSION>&pc=<PROJECT_CACHE_VERSION>\"></script>" + comment, "text/javascript", "javascript", relativePath));
	}

	private void appendStylesheet(System.Text.StringBuilder sb, string relativePath)
	{
		// For example, "style/global/global.css" gives a link tag with rel Stylesheet, type
		// text/css and href
		// "<SITE_URL>style/global/global.css?v=<APP_VERSION>&pc=<PROJECT_CACHE_VERSION>". The
		// tokens are left for ReplaceApplicationTokens.
		sb.AppendLine(string.Format("<link rel=\"{0}\" type=\"{1}\" href=\"<SITE_URL>{2}?v=<APP_VERSION>&pc=<PROJECT_CACHE_VERSION>\" />", "Stylesheet", "text/css", relativePath));
	}
}
