<%@ Page Language="C#" Inherits="PROJETO.DataPages.AvisosPage" %>
<%@ Register Src="~/Secretaria/Header_Secretaria.ascx" TagName="Header_Secretaria" TagPrefix="uc" %>
<%@ Register Src="~/Secretaria/Sidebar_Secretaria.ascx" TagName="Sidebar_Secretaria" TagPrefix="uc" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server">
	<meta charset="utf-8" />
	<title>Aviso</title>
	<script type="text/javascript">
		function NavigateBrowser(url) { window.location.href = url; }
		function sweetAlert_SweetAlert1() { alert('Aviso salvo!'); }
	</script>
</head>
<body>
	<form id="Form1" runat="server">
		<uc:Header_Secretaria ID="gvLayoutHeader" runat="server" />
		<uc:Sidebar_Secretaria ID="gvLayoutSidebar" runat="server" />
		<telerik:RadAjaxPanel ID="MainAjaxPanel" runat="server">
			<h2><telerik:RadLabel ID="Label20" runat="server" Text="Aviso" /></h2>
			<p><telerik:RadLabel ID="labError" runat="server" /></p>
			<p>
				<telerik:RadLabel ID="Label47" runat="server" Text="Distrito" />
				<telerik:RadComboBox ID="CBDistrito" runat="server" EnableLoadOnDemand="true" OnItemsRequested="___CBDistrito_OnItemsRequested" />
				<telerik:RadCheckBox ID="RadCheckBox1" runat="server" AutoPostBack="true" Text="Informar distrito" />
			</p>
			<p><telerik:RadLabel ID="Label18" runat="server" Text="Data" /> <telerik:RadDateTimePicker ID="DatePicker1" runat="server" /></p>
			<p><telerik:RadLabel ID="Label21" runat="server" Text="Conteúdo" /><br /><COMPONENTS:GEditor ID="GEditor1" runat="server" /></p>
			<telerik:RadButton ID="Button18" runat="server" Text="Salvar" CommandName="Save" />
			<telerik:RadButton ID="ButtonRemove" runat="server" Text="Excluir" CommandName="Remove" />
		</telerik:RadAjaxPanel>
	</form>
</body>
</html>
