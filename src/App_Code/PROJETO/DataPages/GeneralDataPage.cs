/*
 * Serves as the base for ASP.NET pages that show and edit one database record at a time through a
 * data provider. OnInit opens the data access object and creates the provider, and it routes ajax
 * requests to ExecuteServerCommandRequest. OnLoad restores the record filter and, on a first
 * request, shows the first record through PageShow. ExecuteLocalCommandRequest saves or removes
 * the current record and then calls PageShow again. PageErrors collects messages during the
 * request, and ShowErrors prints them in OnPreRender.
 */
using System;
using System.Collections;
using System.Configuration;
using System.Data.Common;
using System.Linq;
using System.Web;
using System.Web.UI.WebControls;
using COMPONENTS.Data;
using PROJETO.DataProviders;
using Telerik.Web.UI;

namespace PROJETO.DataPages
{
	/// <summary>
	/// List shares the value of Normal (0), so the two names are the same state; Insert is 1, Edit
	/// 2 and TemporaryStored 3. PageState keeps these numbers in ViewState.
	/// </summary>
	public enum FormStateEnum
	{
		Normal,
		List = Normal,
		Insert,
		Edit,
		TemporaryStored
	}

	public class FormOperations
	{
		public bool AllowInsert;
		public bool AllowUpdate;
		public bool AllowDelete;
	}

	public abstract class GeneralDataPage : System.Web.UI.Page
	{
		public DataAccessObject Dao;
		public GeneralDataProvider DataProvider;
		public RadAjaxPanel AjaxPanel;
		public RadLabel ErrorLabel;
		public GeneralErrorList PageErrors = new GeneralErrorList();
		public FormOperations PageOperations = new FormOperations();
		public int PageNumber;

		public abstract string FormID { get; }
		public abstract string TableName { get; }
		public abstract string DatabaseName { get; }
		public abstract string PageName { get; }
		public abstract string ProjectID { get; }
		public abstract string TableParameters { get; }
		public abstract bool PageInsert { get; }
		public abstract bool CanEdit { get; }
		public abstract bool CanInsert { get; }
		public abstract bool CanDelete { get; }
		public abstract bool CanView { get; }
		public abstract bool OpenInEditMode { get; }

		/// <summary>
		/// Stored as an int in ViewState so it lasts across postbacks; until something sets it, it
		/// reads as Normal.
		/// </summary>
		public FormStateEnum PageState
		{
			get
			{
				return ViewState["PageState"] == null ? FormStateEnum.Normal : (FormStateEnum)(int)ViewState["PageState"];
			}
			set
			{
				ViewState["PageState"] = (int)value;
			}
		}

		public abstract void CreateProvider();
		public abstract void UpdateItemFromControl(GeneralDataProviderItem Item);
		public abstract GeneralDataProviderItem LoadItemFromControl(bool EnableValidation);
		public abstract void DefineMask();
		public abstract void DefineStartScripts();
		public abstract void DisableEnableControls(bool Action);
		public abstract void ClearFields(bool ShouldClearFields);
		public abstract void ShowInitialValues();
		public abstract void ShowFormulas();
		public abstract void InitializeAlias(GeneralDataProviderItem Item);
		public abstract void ExecuteServerCommandRequest(string CommandName, string TargetName, string[] Parameters);

		public virtual void SetStartFilter()
		{
		}

		public virtual void GridRebind()
		{
		}

		public virtual void RefreshOnNavigation()
		{
		}

		public virtual void setGridPerm()
		{
		}

		public virtual void DeleteChildItens()
		{
		}

		public virtual void FillAuxiliarTables()
		{
		}

		public virtual void GridItemCreatedFinished(object sender, GridItemEventArgs e)
		{
		}

		public virtual Hashtable DefineGridInsertValues(string GridId, Hashtable Values)
		{
			return Values;
		}

		public virtual GeneralGridProvider GetGridProvider(RadGrid Grid)
		{
			return null;
		}

		public virtual GeneralDataProviderItem LoadItemFromGridControl(bool EnableValidation, string GridId)
		{
			return null;
		}

		public virtual GeneralDataProviderItem LoadItemFromSchedulerControl(bool EnableValidation, string SchedulerId)
		{
			return null;
		}

		public virtual void SaveSucceeded(GeneralDataProviderItem Item)
		{
		}

		public virtual void SaveFailed(GeneralDataProviderItem Item)
		{
		}

		public virtual void OnRemoveSucceeded(GeneralDataProviderItem Item)
		{
		}

		public virtual void DefinePageContent(GeneralDataProviderItem Item)
		{
			InitializeAlias(Item);
		}

		public virtual void PageEdit()
		{
			PageState = FormStateEnum.Edit;
		}

		public bool UpdateValidation()
		{
			return true;
		}

		public bool InsertValidation()
		{
			return true;
		}

		public bool DeleteValidation()
		{
			return true;
		}

		/// <summary>
		/// Only the "@!" mask has an effect: such a control gets a keyup handler that turns its
		/// text to upper case in the browser. Any other Mask value is left alone.
		/// </summary>
		public void ApplyMasks(WebControl Control)
		{
			if (Control.Attributes["Mask"] == "@!")
				Control.Attributes["onkeyup"] = "this.value = this.value.toUpperCase();";
		}

		public void ShowErrors()
		{
			if (PageErrors.Count == 0)
				return;
			// Messages are joined with line breaks. The label gets them HTML-encoded with each
			// break turned into <br />; without a label they go to AjaxPanel.Alert as plain text.
			// The list is then cleared, so each message is shown once.
			string Text = String.Join("\n", PageErrors.Select(e => e.Value));
			if (ErrorLabel != null)
				ErrorLabel.Text = HttpUtility.HtmlEncode(Text).Replace("\n", "<br />");
			else
				AjaxPanel.Alert(Text);
			PageErrors.Clear();
		}

		protected override void OnInit(EventArgs e)
		{
			Dao = new DataAccessObject(ConfigurationManager.ConnectionStrings[DatabaseName].ConnectionString);
			CreateProvider();
			// AjaxPanel must already be assigned by the derived page at this point. The argument
			// is split on colons: "Save:Form1:a:b" gives command "Save", target "Form1" and
			// parameters a and b, while "Save" alone gives an empty target and no parameters.
			AjaxPanel.AjaxRequest += (sender, args) =>
			{
				string[] Parts = args.Argument.Split(':');
				ExecuteServerCommandRequest(Parts[0], Parts.Length > 1 ? Parts[1] : "", Parts.Skip(2).ToArray());
			};
			PageOperations.AllowInsert = CanInsert;
			PageOperations.AllowUpdate = CanEdit;
			PageOperations.AllowDelete = CanDelete;
			base.OnInit(e);
		}

		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad(e);
			// A key that PageShow kept in ViewState pins the provider to the record shown last;
			// without one, the derived page's start filter applies.
			if (ViewState["RecordKey"] != null)
				DataProvider.StartFilter = DataProvider.KeyFilter(ViewState["RecordKey"]);
			else
				SetStartFilter();
			if (ErrorLabel != null)
				ErrorLabel.Text = "";
			DefineMask();
			DefineStartScripts();
			setGridPerm();
			if (!IsPostBack)
				PageShow(FormPositioningEnum.First, false, true, false);
		}

		protected override void OnPreRender(EventArgs e)
		{
			// Runs after all event handlers, so errors raised while handling the postback are
			// still printed in this response.
			ShowFormulas();
			ShowErrors();
			base.OnPreRender(e);
		}

		public void PageShow(FormPositioningEnum Position, bool RefreshGrids, bool ShouldClearFields, bool ShowInsert)
		{
			if (Position != FormPositioningEnum.Current)
				RefreshOnNavigation();
			if (RefreshGrids)
				GridRebind();
			GeneralDataProviderItem Item = ShowInsert ? null : DataProvider.SelectItem(PageNumber, Position);
			ViewState["RecordKey"] = Item == null ? null : Item[Item.GetFieldAliasByFieldName(DataProvider.KeyField)].GetFormattedValue();
			// With no record and PageInsert set, the form opens for inserting, cleared and filled
			// with initial values. Otherwise an empty result only clears the fields as
			// ShouldClearFields asks.
			if (Item == null && PageInsert)
			{
				PageState = FormStateEnum.Insert;
				ClearFields(true);
				ShowInitialValues();
				return;
			}
			PageState = FormStateEnum.Normal;
			ClearFields(ShouldClearFields);
			if (Item == null)
				return;
			DefinePageContent(Item);
			if (OpenInEditMode)
				PageEdit();
		}

		public void ExecuteLocalCommandRequest(string CommandName, string TargetName, string[] Parameters)
		{
			// The insert state decides which permission Save needs and whether it inserts or
			// updates. Commands other than Save and Remove do nothing.
			bool Inserting = PageState == FormStateEnum.Insert;
			GeneralDataProviderItem Item;
			switch (CommandName)
			{
				case "Save":
					if (!(Inserting ? CanInsert : CanEdit))
						break;
					Item = LoadItemFromControl(true);
					if (PageErrors.Count > 0)
						break;
					// When editing, the record is read again from the provider and the control
					// values are copied onto it. The update therefore starts from the stored row
					// and not from the item just loaded.
					if (!Inserting)
					{
						Item = DataProvider.SelectItem(PageNumber, FormPositioningEnum.Current);
						UpdateItemFromControl(Item);
					}
					try
					{
						if (Inserting)
							DataProvider.InsertItem(Item);
						else
							DataProvider.UpdateItem(Item);
					}
					catch (DbException)
					{
						SaveFailed(Item);
						break;
					}
					SaveSucceeded(Item);
					// The saved record's key becomes the filter, so the PageShow below shows that
					// same record.
					DataProvider.StartFilter = DataProvider.KeyFilter(Item[Item.GetFieldAliasByFieldName(DataProvider.KeyField)].GetValue());
					PageShow(FormPositioningEnum.Current, false, false, false);
					break;
				case "Remove":
					if (Inserting || !CanDelete)
						break;
					Item = DataProvider.SelectItem(PageNumber, FormPositioningEnum.Current);
					DeleteChildItens();
					DataProvider.DeleteItem(Item);
					OnRemoveSucceeded(Item);
					// ShowInsert true skips the select, so RecordKey becomes null. The page then
					// opens an empty insert form when PageInsert is set, or a cleared normal form
					// otherwise.
					PageShow(FormPositioningEnum.Current, false, true, true);
					break;
			}
		}
	}
}
