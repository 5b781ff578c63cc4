public partial class Base_Blank
{
	protected System.Web.UI.WebControls.ContentPlaceHolder Head;
	protected System.Web.UI.HtmlControls.HtmlHead pageHead;
	protected System.Web.UI.WebControls.ContentPlaceHolder Content;
	protected System.Web.UI.HtmlControls.HtmlForm form1;
}
