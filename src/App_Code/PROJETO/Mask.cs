/*
 * Stores a mask format as the control's Mask attribute and, for text boxes, caps input length at
 * Size.
 */
using System.Web.UI.WebControls;

namespace PROJETO
{
	public static class Mask
	{
		public static void SetMask(WebControl Control, string Format, int Size, bool Reverse)
		{
			Control.Attributes["Mask"] = Format;
			if (Control is TextBox)
				((TextBox)Control).MaxLength = Size;
		}
	}
}
