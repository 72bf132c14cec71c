<%@ Page Language="C#" MasterPageFile="~/Site.master" Inherits="Core.Tests.FrameworkStaffPage" %>
<asp:Content ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
  <asp:TextBox ID="txtName" runat="server" />
  <asp:TextBox ID="txtSalary" runat="server" />
  <asp:TextBox ID="txtNotes" runat="server" />
  <mibera:DropDownList ID="ddlColour" runat="server">
    <asp:ListItem Value="0" Text="Any colour" />
  </mibera:DropDownList>
  <asp:Panel ID="pnlStaff" runat="server">
    <mibera:GridView ID="gvStaff" runat="server" AutoGenerateColumns="false">
      <Columns>
        <asp:BoundField HeaderText="Name" DataField="Name" />
        <asp:BoundField HeaderText="Salary" DataField="Salary" />
        <asp:BoundField HeaderText="Unit Price" DataField="UnitPrice" />
      </Columns>
    </mibera:GridView>
  </asp:Panel>
</asp:Content>
