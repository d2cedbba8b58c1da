// Stand-in for Telerik's simple controls (Telerik.Web.UI): plain HTML and ordinary postbacks; not Telerik's code.
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Globalization;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace Telerik.Web.UI
{
	/// <summary>
	/// These controls render nothing of their own in this stub, while Telerik's versions register
	/// styles and scripts and manage windows and loading panels.
	/// </summary>
	public class RadStyleSheetManager : Control
	{
	}

	public class RadCodeBlock : Control
	{
	}

	public class RadWindowManager : Control
	{
	}

	public class RadAjaxLoadingPanel : Control
	{
	}

	public class RadLabel : Label
	{
	}

	public class RadButton : Button
	{
	}

	public class RadCheckBox : CheckBox
	{
		public new bool? Checked
		{
			get
			{
				return base.Checked;
			}
			set
			{
				base.Checked = value ?? false;
			}
		}
	}

	public class AjaxRequestEventArgs : EventArgs
	{
		public AjaxRequestEventArgs(string argument)
		{
			Argument = argument;
		}

		public string Argument { get; private set; }
	}

	public class RadAjaxPanel : Panel
	{
		public List<string> ResponseScripts { get; } = new List<string>();

		public event EventHandler<AjaxRequestEventArgs> AjaxRequest;

		public void Alert(string message)
		{
			ResponseScripts.Add("alert('" + HttpUtility.JavaScriptStringEncode(message) + "');");
		}

		/// <summary>
		/// In this stub any command bubbled from a child control, such as a button click, raises
		/// AjaxRequest with "CommandName:CommandArgument". Telerik raises AjaxRequest only for
		/// client-side ajaxRequest calls.
		/// </summary>
		protected override bool OnBubbleEvent(object source, EventArgs args)
		{
			CommandEventArgs e = args as CommandEventArgs;
			if (e == null)
			{
				return base.OnBubbleEvent(source, args);
			}
			string argument = Convert.ToString(e.CommandArgument);
			AjaxRequest?.Invoke(this, new AjaxRequestEventArgs(argument.Length == 0 ? e.CommandName : e.CommandName + ":" + argument));
			return true;
		}

		protected override void Render(HtmlTextWriter writer)
		{
			base.Render(writer);
			foreach (string script in ResponseScripts)
			{
				writer.AddAttribute(HtmlTextWriterAttribute.Type, "text/javascript");
				writer.RenderBeginTag(HtmlTextWriterTag.Script);
				writer.Write(script);
				writer.RenderEndTag();
			}
		}
	}

	public class RadComboBoxItem
	{
		public RadComboBoxItem(string text, string value)
		{
			Text = text;
			Value = value;
		}

		public string Text { get; set; }

		public string Value { get; set; }
	}

	public class RadComboBoxItemCollection : List<RadComboBoxItem>
	{
	}

	public class RadComboBoxItemsRequestedEventArgs : EventArgs
	{
		public RadComboBoxItemsRequestedEventArgs(string text, int numberOfItems, IDictionary<string, object> context)
		{
			Text = text;
			NumberOfItems = numberOfItems;
			Context = context;
		}

		public string Text { get; private set; }

		public int NumberOfItems { get; private set; }

		public IDictionary<string, object> Context { get; private set; }

		public bool EndOfItems { get; set; }
	}

	public class RadComboBox : WebControl, IPostBackDataHandler
	{
		public RadComboBox() : base(HtmlTextWriterTag.Select)
		{
		}

		public RadComboBoxItemCollection Items { get; } = new RadComboBoxItemCollection();

		public string SelectedValue
		{
			get
			{
				return (string)ViewState["SelectedValue"] ?? "";
			}
			set
			{
				ViewState["SelectedValue"] = value;
			}
		}

		public string Text
		{
			get
			{
				return (string)ViewState["Text"] ?? "";
			}
			set
			{
				ViewState["Text"] = value;
			}
		}

		public int SelectedIndex
		{
			get
			{
				return Items.FindIndex(i => i.Value == SelectedValue);
			}
			set
			{
				SelectedValue = value == -1 ? "" : Items[value].Value;
			}
		}

		public bool EnableLoadOnDemand { get; set; }

		public event EventHandler<RadComboBoxItemsRequestedEventArgs> ItemsRequested;

		/// <summary>
		/// This stub raises ItemsRequested once, with empty text, when an empty load-on-demand
		/// combo renders. Telerik raises it from a client callback that carries the typed text.
		/// </summary>
		protected override void OnPreRender(EventArgs e)
		{
			base.OnPreRender(e);
			if (EnableLoadOnDemand && Items.Count == 0)
			{
				ItemsRequested?.Invoke(this, new RadComboBoxItemsRequestedEventArgs("", 0, new Dictionary<string, object>()));
			}
		}

		protected override void AddAttributesToRender(HtmlTextWriter writer)
		{
			writer.AddAttribute(HtmlTextWriterAttribute.Name, UniqueID);
			base.AddAttributesToRender(writer);
		}

		protected override void RenderContents(HtmlTextWriter writer)
		{
			RenderOption(writer, "", "", false);
			foreach (RadComboBoxItem item in Items)
			{
				RenderOption(writer, item.Value, item.Text, item.Value == SelectedValue);
			}
			if (SelectedValue.Length != 0 && SelectedIndex == -1)
			{
				RenderOption(writer, SelectedValue, Text, true);
			}
		}

		static void RenderOption(HtmlTextWriter writer, string value, string text, bool selected)
		{
			writer.WriteBeginTag("option");
			writer.WriteAttribute("value", value, true);
			if (selected)
			{
				writer.WriteAttribute("selected", "selected");
			}
			writer.Write(HtmlTextWriter.TagRightChar);
			writer.WriteEncodedText(text);
			writer.WriteEndTag("option");
		}

		bool IPostBackDataHandler.LoadPostData(string postDataKey, NameValueCollection postCollection)
		{
			if (postCollection[postDataKey] != null)
			{
				SelectedValue = postCollection[postDataKey];
			}
			return false;
		}

		void IPostBackDataHandler.RaisePostDataChangedEvent()
		{
		}
	}

	public class RadDateInput : TextBox
	{
		public string DateFormat { get; set; } = "dd/MM/yyyy";
	}

	/// <summary>
	/// Here the picker is only a text box, without Telerik's calendar popup.
	/// </summary>
	public class RadDatePicker : CompositeControl
	{
		RadDateInput dateInput;

		public RadDateInput DateInput
		{
			get
			{
				EnsureChildControls();
				return dateInput;
			}
		}

		public DateTime? SelectedDate
		{
			get
			{
				DateTime date;
				return DateTime.TryParseExact(DateInput.Text.Trim(), DateInput.DateFormat, CultureInfo.InvariantCulture, DateTimeStyles.None, out date) ? date : (DateTime?)null;
			}
			set
			{
				DateInput.Text = value.HasValue ? value.Value.ToString(DateInput.DateFormat, CultureInfo.InvariantCulture) : "";
			}
		}

		protected override void CreateChildControls()
		{
			Controls.Clear();
			dateInput = new RadDateInput { ID = "dateInput" };
			Controls.Add(dateInput);
		}
	}

	public class RadDateTimePicker : RadDatePicker
	{
	}
}
