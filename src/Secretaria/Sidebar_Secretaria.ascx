<%@ Control Language="C#" Inherits="PROJETO.Sidebar_Secretaria" %>
<ul>
	<li><a runat="server" href="~/Secretaria/Paginas/ListaAgendaPage.aspx">Agenda</a></li>
	<li><a runat="server" href="~/Secretaria/Paginas/AvisosPage.aspx">Aviso</a></li>
</ul>
