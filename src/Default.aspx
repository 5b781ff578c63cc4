<%@ Page Language="C#" MasterPageFile="~/Base/Base.Master" %>
<asp:Content ContentPlaceHolderID="Head" runat="server"><meta name="page" content="Default" /></asp:Content>
<asp:Content ContentPlaceHolderID="Content" runat="server"><p>Content of the default page</p></asp:Content>
