// Stand-in for the site generator's rich-text editor (COMPONENTS.GEditor): a plain textarea; not the generator's code.
using System.Collections.Specialized;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace COMPONENTS
{
	public class GEditor : WebControl, IPostBackDataHandler
	{
		public GEditor() : base(HtmlTextWriterTag.Textarea)
		{
		}

		public string Content
		{
			get
			{
				return (string)ViewState["Content"] ?? "";
			}
			set
			{
				ViewState["Content"] = value;
			}
		}

		protected override void AddAttributesToRender(HtmlTextWriter writer)
		{
			writer.AddAttribute(HtmlTextWriterAttribute.Name, UniqueID);
			base.AddAttributesToRender(writer);
		}

		protected override void RenderContents(HtmlTextWriter writer)
		{
			writer.WriteEncodedText(Content);
		}

		public bool LoadPostData(string postDataKey, NameValueCollection postCollection)
		{
			Content = postCollection[postDataKey];
			return false;
		}

		public void RaisePostDataChangedEvent()
		{
		}
	}
}
