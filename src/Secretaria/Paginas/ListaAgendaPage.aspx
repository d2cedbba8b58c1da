<%@ Page Language="C#" Inherits="PROJETO.DataPages.ListaAgendaPage" %>
<%@ Register Src="~/Secretaria/Header_Secretaria.ascx" TagName="Header_Secretaria" TagPrefix="uc" %>
<%@ Register Src="~/Secretaria/Sidebar_Secretaria.ascx" TagName="Sidebar_Secretaria" TagPrefix="uc" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server">
	<meta charset="utf-8" />
	<title>Agenda</title>
	<script type="text/javascript">
		function NavigateBrowser(url) { window.location.href = url; }
	</script>
</head>
<body>
	<form id="Form1" runat="server">
		<uc:Header_Secretaria ID="gvLayoutHeader" runat="server" />
		<uc:Sidebar_Secretaria ID="gvLayoutSidebar" runat="server" />
		<telerik:RadAjaxPanel ID="MainAjaxPanel" runat="server">
			<h2><telerik:RadLabel ID="Label4" runat="server" Text="Agenda" /></h2>
			<telerik:RadScheduler ID="Scheduler1" runat="server" DataKeyField="id" DataSubjectField="Evento" DataDescriptionField="Objetivo" DataStartField="Data" DataEndField="Data"
				OnAppointmentInsert="RadScheduler_AppointmentInsert" OnAppointmentUpdate="RadScheduler_AppointmentUpdate" OnAppointmentDelete="RadScheduler_AppointmentDelete" />
			<telerik:RadGrid ID="Grid1" runat="server" AllowPaging="true" AllowSorting="true" PageSize="10"
				OnInit="Grid_Init" OnNeedDataSource="Grid_NeedDataSource" OnItemCommand="Grid1_ItemCommand"
				OnInsertCommand="Grid_InsertCommand" OnUpdateCommand="Grid_UpdateCommand" OnDeleteCommand="Grid_DeleteCommand"
				OnItemCreated="Grid1_ItemCreated" OnItemDataBound="Grid1_ItemDataBound">
				<ExportSettings FileName="Agenda" />
				<MasterTableView DataKeyNames="id" CommandItemDisplay="Top">
					<Columns>
						<telerik:GridEditCommandColumn UniqueName="EditCommandColumn" />
						<telerik:GridDateTimeColumn UniqueName="GridColumn1" DataField="Data" HeaderText="Data" DataFormatString="{0:dd/MM/yyyy}" />
						<telerik:GridBoundColumn UniqueName="GridColumn2" DataField="Evento" HeaderText="Evento" />
						<telerik:GridBoundColumn UniqueName="GridColumn3" DataField="Objetivo" HeaderText="Objetivo" />
						<telerik:GridBoundColumn UniqueName="GridColumn4" DataField="Publico" HeaderText="Público" />
						<telerik:GridButtonColumn UniqueName="GridColumn5" CommandName="GridColumn5" Text="Abrir" />
						<telerik:GridButtonColumn UniqueName="DeleteColumn" CommandName="Delete" Text="Excluir" />
					</Columns>
				</MasterTableView>
			</telerik:RadGrid>
		</telerik:RadAjaxPanel>
	</form>
</body>
</html>
