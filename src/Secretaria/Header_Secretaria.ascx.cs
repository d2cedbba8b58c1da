/*
 * Code-behind for a user control with no server-side logic of its own.
 */
namespace PROJETO
{
	public class Header_Secretaria : System.Web.UI.UserControl
	{
	}
}
