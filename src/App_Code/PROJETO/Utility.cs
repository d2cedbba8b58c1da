/*
 * Holds the start page path and a helper whose script makes Enter move focus to the next form
 * element instead of submitting.
 */
using System.Web.UI.WebControls;

namespace PROJETO
{
	public static class Utility
	{
		public static string StartPageName
		{
			get
			{
				return "~/Secretaria/Paginas/ListaAgendaPage.aspx";
			}
		}

		public static void SetControlTabOnEnter(WebControl Control)
		{
			Control.Attributes["onkeydown"] = "if (event.keyCode == 13) { var f = this.form.elements, i = Array.prototype.indexOf.call(f, this); if (f[i + 1]) f[i + 1].focus(); return false; }";
		}
	}
}
