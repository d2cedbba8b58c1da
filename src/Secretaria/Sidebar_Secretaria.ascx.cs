/*
 * Code-behind for a user control with no server-side logic of its own.
 */
namespace PROJETO
{
	public class Sidebar_Secretaria : System.Web.UI.UserControl
	{
	}
}
