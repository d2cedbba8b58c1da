// Stand-in for Telerik's RadGrid (Telerik.Web.UI): plain HTML table and ordinary postbacks; not Telerik's code.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using System.Text;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace Telerik.Web.UI
{
	public enum GridCommandItemDisplay
	{
		None,
		Top
	}

	public enum GridSortOrder
	{
		Ascending,
		Descending
	}

	public class GridSortExpression
	{
		public string FieldName { get; set; }

		public GridSortOrder SortOrder { get; set; }

		public string SortOrderAsString()
		{
			return SortOrder == GridSortOrder.Ascending ? "ASC" : "DESC";
		}
	}

	public class GridSortExpressionCollection : List<GridSortExpression>
	{
	}

	public class GridColumn
	{
		TableItemStyle headerStyle;

		public string UniqueName { get; set; }

		public string HeaderText { get; set; }

		public bool Visible { get; set; } = true;

		/// <summary>
		/// Render never applies this style, unlike Telerik, which styles the header cells with it.
		/// </summary>
		public TableItemStyle HeaderStyle
		{
			get
			{
				return headerStyle ?? (headerStyle = new TableItemStyle());
			}
		}

		public string ColumnType
		{
			get
			{
				return GetType().Name;
			}
		}
	}

	public class GridEditCommandColumn : GridColumn
	{
	}

	public class GridBoundColumn : GridColumn
	{
		public string DataField { get; set; }

		public string DataFormatString { get; set; }

		internal string Format(object value)
		{
			return string.IsNullOrEmpty(DataFormatString) ? Convert.ToString(value) : string.Format(CultureInfo.CurrentCulture, DataFormatString, value);
		}
	}

	public class GridDateTimeColumn : GridBoundColumn
	{
	}

	public class GridButtonColumn : GridColumn
	{
		public string CommandName { get; set; }

		public string Text { get; set; }
	}

	public class GridColumnCollection : List<GridColumn>
	{
	}

	public abstract class GridColumnEditorBase
	{
		internal GridBoundColumn Column { get; set; }

		internal abstract Control Control { get; }

		internal abstract object Value { get; }
	}

	public class GridTextBoxColumnEditor : GridColumnEditorBase
	{
		public TextBox TextBoxControl { get; internal set; }

		internal override Control Control
		{
			get
			{
				return TextBoxControl;
			}
		}

		internal override object Value
		{
			get
			{
				return TextBoxControl.Text;
			}
		}
	}

	public class GridDateTimeColumnEditor : GridColumnEditorBase
	{
		public RadDatePicker PickerControl { get; internal set; }

		internal override Control Control
		{
			get
			{
				return PickerControl;
			}
		}

		internal override object Value
		{
			get
			{
				return PickerControl.SelectedDate;
			}
		}
	}

	public class GridEditManager
	{
		internal Dictionary<string, GridColumnEditorBase> Editors { get; } = new Dictionary<string, GridColumnEditorBase>();

		public GridColumnEditorBase GetColumnEditor(string uniqueName)
		{
			return Editors[uniqueName];
		}
	}

	public class GridItem : Control, INamingContainer
	{
		public GridTableView OwnerTableView { get; internal set; }

		public int ItemIndex { get; internal set; }

		public bool IsInEditMode { get; internal set; }

		public bool Expanded { get; set; }
	}

	public class GridEditableItem : GridItem
	{
		internal Dictionary<string, object> Values { get; } = new Dictionary<string, object>();

		public GridEditManager EditManager { get; } = new GridEditManager();

		public void ExtractValues(Hashtable values)
		{
			if (IsInEditMode)
			{
				foreach (GridColumnEditorBase editor in EditManager.Editors.Values)
				{
					values[editor.Column.DataField] = editor.Value;
				}
			}
			else
			{
				foreach (GridBoundColumn column in OwnerTableView.Columns.OfType<GridBoundColumn>())
				{
					values[column.DataField] = Values[column.DataField];
				}
			}
		}

		public object GetDataKeyValue(string keyName)
		{
			return Values[keyName];
		}
	}

	public class GridDataItem : GridEditableItem
	{
	}

	public class GridDataInsertItem : GridDataItem
	{
	}

	public class GridEditFormInsertItem : GridEditableItem
	{
	}

	public class GridPagerItem : GridItem
	{
	}

	public class GridDataItemCollection : List<GridDataItem>
	{
	}

	[ParseChildren(true)]
	public class GridTableView
	{
		readonly RadGrid owner;

		internal GridTableView(RadGrid owner)
		{
			this.owner = owner;
		}

		[PersistenceMode(PersistenceMode.InnerProperty)]
		public GridColumnCollection Columns { get; } = new GridColumnCollection();

		public GridSortExpressionCollection SortExpressions { get; } = new GridSortExpressionCollection();

		[TypeConverter(typeof(StringArrayConverter))]
		public string[] DataKeyNames { get; set; } = new string[0];

		public GridCommandItemDisplay CommandItemDisplay { get; set; }

		public bool IsItemInserted
		{
			get
			{
				return owner.ItemInserted;
			}
			set
			{
				owner.ItemInserted = value;
			}
		}

		public GridDataItemCollection Items { get; } = new GridDataItemCollection();

		public void ClearEditItems()
		{
			owner.EditIndex = -1;
		}

		public void ExtractValuesFromItem(Hashtable values, GridEditableItem item)
		{
			item.ExtractValues(values);
		}
	}

	public class RadMenuItem
	{
		public string Value { get; set; }
	}

	public class GridFilterMenu
	{
		public List<RadMenuItem> Items { get; } = new List<RadMenuItem>();
	}

	public class GridExportSettings
	{
		public bool IgnorePaging { get; set; }

		public bool OpenInNewWindow { get; set; }

		public string FileName { get; set; } = "RadGridExport";
	}

	public class GridNeedDataSourceEventArgs : EventArgs
	{
	}

	public class GridItemEventArgs : EventArgs
	{
		public GridItemEventArgs(GridItem item)
		{
			Item = item;
		}

		public GridItem Item { get; private set; }
	}

	public class GridCommandEventArgs : CommandEventArgs
	{
		public GridCommandEventArgs(GridItem item, string commandName, object commandArgument) : base(commandName, commandArgument)
		{
			Item = item;
		}

		public GridItem Item { get; private set; }

		public bool Canceled { get; set; }
	}

	[ParseChildren(true)]
	[PersistChildren(false)]
	public class RadGrid : WebControl, INamingContainer, IPostBackEventHandler
	{
		int pageSize = 10;
		bool built;

		public RadGrid()
		{
			MasterTableView = new GridTableView(this);
		}

		public object DataSource { get; set; }

		public int CurrentPageIndex
		{
			get
			{
				return AllowPaging ? (int)(ViewState["CurrentPageIndex"] ?? 0) : 0;
			}
			set
			{
				ViewState["CurrentPageIndex"] = value;
			}
		}

		public int PageSize
		{
			get
			{
				return AllowPaging ? pageSize : int.MaxValue;
			}
			set
			{
				pageSize = value;
			}
		}

		public int VirtualItemCount { get; set; }

		public bool AllowPaging { get; set; }

		public bool AllowSorting { get; set; }

		[PersistenceMode(PersistenceMode.InnerProperty)]
		public GridTableView MasterTableView { get; }

		public GridColumnCollection Columns
		{
			get
			{
				return MasterTableView.Columns;
			}
		}

		public GridDataItemCollection Items
		{
			get
			{
				return MasterTableView.Items;
			}
		}

		/// <summary>
		/// The filter menu starts empty and nothing reads it; Telerik fills it with the filter
		/// functions it shows for column filtering.
		/// </summary>
		public GridFilterMenu FilterMenu { get; } = new GridFilterMenu();

		[PersistenceMode(PersistenceMode.InnerProperty)]
		public GridExportSettings ExportSettings { get; } = new GridExportSettings();

		internal int EditIndex
		{
			get
			{
				return (int)(ViewState["EditIndex"] ?? -1);
			}
			set
			{
				ViewState["EditIndex"] = value;
			}
		}

		internal bool ItemInserted
		{
			get
			{
				return (bool)(ViewState["ItemInserted"] ?? false);
			}
			set
			{
				ViewState["ItemInserted"] = value;
			}
		}

		int PageCount
		{
			get
			{
				// The page count comes only from VirtualItemCount, as if custom paging were always
				// on, and is at least 1; e.g. 25 items at size 10 give 3. Telerik counts the bound
				// rows unless AllowCustomPaging is set.
				return Math.Max(1, (int)Math.Ceiling((double)VirtualItemCount / PageSize));
			}
		}

		public event EventHandler<GridNeedDataSourceEventArgs> NeedDataSource;

		public event EventHandler<GridCommandEventArgs> ItemCommand;

		public event EventHandler<GridCommandEventArgs> InsertCommand;

		public event EventHandler<GridCommandEventArgs> UpdateCommand;

		public event EventHandler<GridCommandEventArgs> DeleteCommand;

		public event EventHandler<GridItemEventArgs> ItemCreated;

		public event EventHandler<GridItemEventArgs> ItemDataBound;

		internal static IEnumerable GetRows(object dataSource)
		{
			IListSource listSource = dataSource as IListSource;
			return listSource != null ? listSource.GetList() : (IEnumerable)dataSource ?? new object[0];
		}

		public void Rebind()
		{
			// NeedDataSource fires only while DataSource is null, so a source set earlier is
			// reused; Telerik's Rebind always raises NeedDataSource.
			if (DataSource == null)
			{
				NeedDataSource?.Invoke(this, new GridNeedDataSourceEventArgs());
			}
			CreateItems();
		}

		void CreateItems()
		{
			built = true;
			Controls.Clear();
			Items.Clear();
			if (MasterTableView.IsItemInserted)
			{
				AddItem(new GridDataInsertItem(), "ins", -1, true);
			}
			int i = 0;
			// Every row of DataSource becomes an item, none skipped for the current page; Telerik
			// shows only the current page's rows unless custom paging is on.
			foreach (object row in GetRows(DataSource))
			{
				GridDataItem item = new GridDataItem();
				foreach (GridBoundColumn column in Columns.OfType<GridBoundColumn>())
				{
					item.Values[column.DataField] = DataBinder.Eval(row, column.DataField);
				}
				foreach (string key in MasterTableView.DataKeyNames)
				{
					item.Values[key] = DataBinder.Eval(row, key);
				}
				Items.Add(item);
				AddItem(item, "r" + i, i, i == EditIndex);
				i++;
			}
			if (AllowPaging)
			{
				GridPagerItem pager = new GridPagerItem();
				// The page size combo is created empty and nothing handles a choice in it;
				// Telerik's pager lists page sizes and applies the one picked.
				pager.Controls.Add(new RadComboBox { ID = "PageSizeComboBox" });
				pager.Controls.Add(new Label { ID = "ChangePageSizeLabel", Text = "Page size:" });
				AddItem(pager, "pager", -1, false);
			}
		}

		void AddItem(GridItem item, string id, int index, bool editMode)
		{
			item.ID = id;
			item.ItemIndex = index;
			item.IsInEditMode = editMode;
			item.OwnerTableView = MasterTableView;
			// Items keep no view state and are rebuilt by rebinding on each request that renders
			// the grid; Telerik restores them from view state on postback without raising
			// NeedDataSource.
			item.EnableViewState = false;
			if (editMode)
			{
				GridEditableItem editable = (GridEditableItem)item;
				foreach (GridBoundColumn column in Columns.OfType<GridBoundColumn>())
				{
					object value;
					editable.Values.TryGetValue(column.DataField, out value);
					GridColumnEditorBase editor;
					if (column is GridDateTimeColumn)
					{
						RadDatePicker picker = new RadDatePicker { ID = column.UniqueName };
						picker.SelectedDate = value == null || value is DBNull ? (DateTime?)null : Convert.ToDateTime(value);
						editor = new GridDateTimeColumnEditor { PickerControl = picker };
					}
					else
					{
						editor = new GridTextBoxColumnEditor { TextBoxControl = new TextBox { ID = column.UniqueName, Text = Convert.ToString(value) } };
					}
					editor.Column = column;
					editable.EditManager.Editors[column.UniqueName] = editor;
					item.Controls.Add(editor.Control);
				}
			}
			Controls.Add(item);
			ItemCreated?.Invoke(this, new GridItemEventArgs(item));
			ItemDataBound?.Invoke(this, new GridItemEventArgs(item));
		}

		protected override void LoadViewState(object savedState)
		{
			base.LoadViewState(savedState);
			foreach (string sort in (string[])ViewState["SortExpressions"] ?? new string[0])
			{
				MasterTableView.SortExpressions.Add(new GridSortExpression { FieldName = sort.Substring(1), SortOrder = sort[0] == 'D' ? GridSortOrder.Descending : GridSortOrder.Ascending });
			}
		}

		protected override object SaveViewState()
		{
			ViewState["SortExpressions"] = MasterTableView.SortExpressions.Select(s => s.SortOrderAsString()[0] + s.FieldName).ToArray();
			return base.SaveViewState();
		}

		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad(e);
			if (Page.IsPostBack && Page.Request.Form["__EVENTTARGET"] == UniqueID)
			{
				Rebind();
				DataSource = null;
			}
		}

		protected override void OnPreRender(EventArgs e)
		{
			base.OnPreRender(e);
			if (!built)
			{
				Rebind();
			}
		}

		void IPostBackEventHandler.RaisePostBackEvent(string eventArgument)
		{
			Page.ClientScript.ValidateEvent(UniqueID, eventArgument);
			string[] parts = eventArgument.Split(new[] { '$' }, 2);
			string name = parts[0];
			string argument = parts.Length > 1 ? parts[1] : "";
			GridItem item = null;
			if (name != "Sort" && name != "Page" && name != "InitInsert" && name != "ExportToCsv")
			{
				item = argument == "-1" ? (GridItem)FindControl("ins") : Items[int.Parse(argument, CultureInfo.InvariantCulture)];
				argument = "";
			}
			GridCommandEventArgs e = new GridCommandEventArgs(item, name, argument);
			ItemCommand?.Invoke(this, e);
			if (e.Canceled)
			{
				return;
			}
			// Only ItemCommand and the insert, update and delete events are raised; Telerik also
			// raises EditCommand, CancelCommand, SortCommand and PageIndexChanged for the other
			// commands.
			switch (name)
			{
				case "InitInsert":
					MasterTableView.IsItemInserted = true;
					Rebind();
					break;
				case "PerformInsert":
					InsertCommand?.Invoke(this, e);
					if (!e.Canceled)
					{
						MasterTableView.IsItemInserted = false;
						Rebind();
					}
					break;
				case "Edit":
					EditIndex = item.ItemIndex;
					Rebind();
					break;
				case "Update":
					UpdateCommand?.Invoke(this, e);
					if (!e.Canceled)
					{
						EditIndex = -1;
						Rebind();
					}
					break;
				case "Delete":
					DeleteCommand?.Invoke(this, e);
					if (!e.Canceled)
					{
						Rebind();
					}
					break;
				case "Cancel":
					EditIndex = -1;
					MasterTableView.IsItemInserted = false;
					Rebind();
					break;
				case "Sort":
					GridSortExpression sort = MasterTableView.SortExpressions.Find(s => s.FieldName == argument);
					MasterTableView.SortExpressions.Clear();
					if (sort == null)
					{
						MasterTableView.SortExpressions.Add(new GridSortExpression { FieldName = argument, SortOrder = GridSortOrder.Ascending });
					}
					else if (sort.SortOrder == GridSortOrder.Ascending)
					{
						sort.SortOrder = GridSortOrder.Descending;
						MasterTableView.SortExpressions.Add(sort);
					}
					CurrentPageIndex = 0;
					Rebind();
					break;
				case "Page":
					// Any argument other than Next moves one page back; Telerik also takes First,
					// Last and page numbers.
					CurrentPageIndex = Math.Max(0, Math.Min(PageCount - 1, CurrentPageIndex + (argument == "Next" ? 1 : -1)));
					Rebind();
					break;
				case "ExportToCsv":
					DataSource = null;
					Rebind();
					ExportToCsv();
					break;
			}
		}

		void ExportToCsv()
		{
			// IgnorePaging and OpenInNewWindow have no effect here; the file holds whatever rows
			// the rebind produced, while Telerik exports every page when IgnorePaging is set.
			List<GridBoundColumn> columns = Columns.OfType<GridBoundColumn>().Where(c => c.Visible).ToList();
			StringBuilder csv = new StringBuilder();
			csv.AppendLine(string.Join(",", columns.Select(c => CsvField(c.HeaderText))));
			foreach (GridDataItem item in Items)
			{
				csv.AppendLine(string.Join(",", columns.Select(c => CsvField(c.Format(item.Values[c.DataField])))));
			}
			HttpResponse response = Page.Response;
			response.Clear();
			response.ContentType = "text/csv";
			response.Charset = "utf-8";
			response.AddHeader("Content-Disposition", "attachment; filename=" + ExportSettings.FileName + ".csv");
			response.Write(csv.ToString());
			response.End();
		}

		static string CsvField(string value)
		{
			value = value ?? "";
			return value.IndexOfAny(new[] { ',', '"', '\r', '\n' }) == -1 ? value : "\"" + value.Replace("\"", "\"\"") + "\"";
		}

		protected override void Render(HtmlTextWriter writer)
		{
			List<GridColumn> columns = Columns.Where(c => c.Visible).ToList();
			AddAttributesToRender(writer);
			writer.RenderBeginTag(HtmlTextWriterTag.Table);
			if (MasterTableView.CommandItemDisplay == GridCommandItemDisplay.Top)
			{
				RenderWideCellBegin(writer, columns.Count);
				RenderLink(writer, "InitInsert", "Add new record");
				writer.Write(" ");
				RenderLink(writer, "ExportToCsv", "Export to CSV");
				writer.RenderEndTag();
				writer.RenderEndTag();
			}
			writer.RenderBeginTag(HtmlTextWriterTag.Tr);
			foreach (GridColumn column in columns)
			{
				writer.RenderBeginTag(HtmlTextWriterTag.Th);
				GridBoundColumn bound = column as GridBoundColumn;
				if (AllowSorting && bound != null)
				{
					RenderLink(writer, "Sort$" + bound.DataField, column.HeaderText);
					GridSortExpression sort = MasterTableView.SortExpressions.Find(s => s.FieldName == bound.DataField);
					if (sort != null)
					{
						writer.Write(sort.SortOrder == GridSortOrder.Ascending ? " ▲" : " ▼");
					}
				}
				else
				{
					writer.WriteEncodedText(column.HeaderText ?? "");
				}
				writer.RenderEndTag();
			}
			writer.RenderEndTag();
			foreach (GridEditableItem item in Controls.OfType<GridEditableItem>())
			{
				string index = item.ItemIndex.ToString(CultureInfo.InvariantCulture);
				writer.RenderBeginTag(HtmlTextWriterTag.Tr);
				foreach (GridColumn column in columns)
				{
					writer.RenderBeginTag(HtmlTextWriterTag.Td);
					GridBoundColumn bound = column as GridBoundColumn;
					GridButtonColumn button = column as GridButtonColumn;
					if (column is GridEditCommandColumn && !item.IsInEditMode)
					{
						RenderLink(writer, "Edit$" + index, "Edit");
					}
					else if (column is GridEditCommandColumn)
					{
						RenderLink(writer, item.ItemIndex == -1 ? "PerformInsert$-1" : "Update$" + index, item.ItemIndex == -1 ? "Insert" : "Update");
						writer.Write(" ");
						RenderLink(writer, "Cancel$" + index, "Cancel");
					}
					else if (bound != null && item.IsInEditMode)
					{
						item.EditManager.GetColumnEditor(column.UniqueName).Control.RenderControl(writer);
					}
					else if (bound != null)
					{
						writer.WriteEncodedText(bound.Format(item.Values[bound.DataField]));
					}
					else if (button != null && item.ItemIndex != -1)
					{
						RenderLink(writer, button.CommandName + "$" + index, button.Text);
					}
					writer.RenderEndTag();
				}
				writer.RenderEndTag();
			}
			if (AllowPaging)
			{
				RenderWideCellBegin(writer, columns.Count);
				FindControl("pager").RenderControl(writer);
				RenderLink(writer, "Page$Prev", "Prev");
				writer.Write(" Page {0} of {1} ", CurrentPageIndex + 1, PageCount);
				RenderLink(writer, "Page$Next", "Next");
				writer.RenderEndTag();
				writer.RenderEndTag();
			}
			writer.RenderEndTag();
		}

		static void RenderWideCellBegin(HtmlTextWriter writer, int columnCount)
		{
			writer.RenderBeginTag(HtmlTextWriterTag.Tr);
			writer.AddAttribute(HtmlTextWriterAttribute.Colspan, columnCount.ToString(CultureInfo.InvariantCulture));
			writer.RenderBeginTag(HtmlTextWriterTag.Td);
		}

		void RenderLink(HtmlTextWriter writer, string argument, string text)
		{
			writer.AddAttribute(HtmlTextWriterAttribute.Href, Page.ClientScript.GetPostBackClientHyperlink(this, argument, true));
			writer.RenderBeginTag(HtmlTextWriterTag.A);
			writer.WriteEncodedText(text ?? "");
			writer.RenderEndTag();
		}
	}
}
