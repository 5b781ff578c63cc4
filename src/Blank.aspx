<%@ Page Language="C#" MasterPageFile="~/Base/Blank.Master" %>
<asp:Content ContentPlaceHolderID="Head" runat="server"><meta name="page" content="Blank" /></asp:Content>
<asp:Content ContentPlaceHolderID="Content" runat="server"><p>Content of the blank page</p></asp:Content>
