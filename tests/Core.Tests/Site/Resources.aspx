<%@ Page Language="C#" UICulture="en-US" Inherits="Core.Tests.FrameworkResourcesPage" %>
<html>
<body>
  <form id="form1" runat="server">
    <asp:Label ID="lblGlobal" runat="server" Text="<%$ Resources:FwStrings, Greeting %>" />
    <asp:Label ID="lblLocal" runat="server" Text="<%$ Resources:Title %>" />
    <asp:Label ID="lblArabic" runat="server" />
  </form>
</body>
</html>
