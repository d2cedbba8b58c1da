/*
 * Edits one record of the avisos table: a district picked from a combo, a date and rich-text
 * content. OnInit reads ParamCodAviso and ParamDataAviso from the query string, falling back to
 * session, and SetStartFilter uses the code to limit the main provider to that record.
 * DefinePageContent copies a provider item into the controls, while UpdateItemFromControl and
 * LoadItemFromControl copy the controls back into an item. InitializeAlias mirrors the item into
 * public fields and the provider's AliasVariables before validation. The base page's save and
 * remove outcomes are routed to handlers that answer with client-side scripts.
 */
using COMPONENTS;
using Telerik.Web.UI;
using System;
using System.Collections.Generic;
using COMPONENTS.Data;
using PROJETO.DataProviders;
using PROJETO.EntityClasses;
using PROJETO.DataSources;
using System.Data.Common;
using System.Linq;
using PROJETO.DataClasses;
using System.Globalization;

namespace PROJETO.DataPages
{
	public partial class AvisosPage : GeneralDataPage
	{
		protected RadStyleSheetManager styleSheetManager;
		protected RadCodeBlock HeaderCodeBlock;
		protected System.Web.UI.HtmlControls.HtmlHead Head1;
		protected RadCodeBlock BodyCodeBlock;
		protected System.Web.UI.ScriptManager MainScriptManager;
		protected RadLabel Label20;
		protected RadButton Button18;
		protected System.Web.UI.HtmlControls.HtmlGenericControl Div2;
		protected RadLabel Label47;
		protected RadComboBox CBDistrito;
		protected RadCheckBox RadCheckBox1;
		protected RadLabel Label18;
		protected RadDateTimePicker DatePicker1;
		protected RadLabel Label21;
		protected COMPONENTS.GEditor GEditor1;
		protected RadLabel labError;
		protected System.Web.UI.HtmlControls.HtmlGenericControl LayoutContainer1;
		protected PROJETO.Header_Secretaria gvLayoutHeader;
		protected PROJETO.Sidebar_Secretaria gvLayoutSidebar;
		protected RadAjaxLoadingPanel ___Form1_AjaxLoading;
		protected RadAjaxPanel MainAjaxPanel;
		protected System.Web.UI.HtmlControls.HtmlForm Form1;
		protected RadCodeBlock EndCodeBlock;
		protected PROJETO.DataProviders.PrvAvisosPageProvider PageProvider;
		
		public override string FormID
		{
			get
			{
				return "35011";
			}
		}

		public override string TableName
		{
			get
			{
				return "avisos";
			}
		}

		public override string DatabaseName
		{
			get
			{
				return "bradator_welvilix";
			}
		}

		public override string PageName
		{
			get
			{
				return "AvisosPage.aspx";
			}
		}
		
		public override string ProjectID
		{
			get
			{
				return "25BD3B22";
			}
		}

		public override string TableParameters
		{
			get
			{
				return "false";
			}
		}
		
		public override bool PageInsert
		{
			get
			{
				return true;
			}
		}
		
		/// <summary>
		/// The three permission properties are recomputed on every read by calling the base class
		/// validation methods, so they can change between reads within one request.
		/// </summary>
		public override bool CanEdit
		{
			get
			{
				return UpdateValidation();
			}
		}

		public override bool CanInsert
		{
			get
			{
				return InsertValidation();
			}
		}

		public override bool CanDelete
		{
			get
			{
				return DeleteValidation();
			}
		}

		public override bool CanView
		{
			get
			{
				return true;
			}
		}

		public override bool OpenInEditMode
		{
			get
			{
				return true;
			}
		}

		/// <summary>
		/// These fields hold the values parsed by the most recent InitializeAlias call and are
		/// republished to the provider under the same names.
		/// </summary>
		public int DistritoField = 0;

		public DateTime? DataField;

		public string conteudoField = "";

		public string avisosField = "";

		public long codAvisoField = 0;

		/// <summary>
		/// Both parameters are set in OnInit; ParamCodAviso is never left empty after it, because
		/// an empty value becomes "0".
		/// </summary>
		public string ParamDataAviso = "";

		public string ParamCodAviso = "";

		/// <summary>
		/// With ParamCodAviso "12", the filter becomes the quoted codAviso column compared to 12,
		/// with Dao.ToSql formatting the value as a number. "1 = 2" is always false, so an empty
		/// parameter or any exception while building the filter makes the page load no rows.
		/// </summary>
		public override void SetStartFilter()
		{
			try
			{
				if (!String.IsNullOrEmpty(ParamCodAviso))
					PageProvider.MainProvider.DataProvider.StartFilter = Dao.PoeColAspas("codAviso") + " = " + Dao.ToSql(ParamCodAviso, FieldType.Number, true);
				else
					PageProvider.MainProvider.DataProvider.StartFilter = "1 = 2";
			}
			catch
			{
				PageProvider.MainProvider.DataProvider.StartFilter = "1 = 2";
			}
		}

		public override void CreateProvider()
		{
			PageProvider = new PrvAvisosPageProvider(this);
		}

		private void InitializePageContent()
		{
		}

		protected override void OnInit(EventArgs e)
		{
			// The query string takes priority. If the session key is absent, ToString on null
			// throws, the empty catch swallows it, and the value stays null or empty.
			ParamDataAviso = System.Web.HttpContext.Current.Request.QueryString["ParamDataAviso"];
			try
			{
				if (String.IsNullOrEmpty(ParamDataAviso))
					ParamDataAviso = System.Web.HttpContext.Current.Session["ParamDataAviso"].ToString();
			}
			catch { }
			ParamCodAviso = System.Web.HttpContext.Current.Request.QueryString["ParamCodAviso"];
			try
			{
				if (String.IsNullOrEmpty(ParamCodAviso))
					ParamCodAviso = System.Web.HttpContext.Current.Session["ParamCodAviso"].ToString();
			}
			catch { }
			// Defaulting to "0" makes SetStartFilter look for codAviso 0 rather than falling back
			// to its no-row filter.
			if (String.IsNullOrEmpty(ParamCodAviso))
				ParamCodAviso = "0";
			AjaxPanel = MainAjaxPanel;

			// On postbacks the AJAX response re-runs the client initializer after a 100 ms delay,
			// so the refreshed markup gets its client setup again.
			if (IsPostBack)
			{
				AjaxPanel.ResponseScripts.Add("setTimeout(\"InitializeClient();\",100);");
			}	
			
			// A request with no Referer header is sent to the start page, and base.OnInit is
			// skipped on that path.
			if (System.Web.HttpContext.Current.Request.UrlReferrer == null)
				System.Web.HttpContext.Current.Response.Redirect(Utility.StartPageName);
			else
			{
				
				ErrorLabel = labError;
				
				// PageInsert always returns true here, so this call is not reached.
				if (!PageInsert)
					DisableEnableControls(false);
				
				base.OnInit(e);
			}
		}

		#region Update Data
		/// <summary>
		/// Control values are written only on postbacks outside List state. InitializeAlias runs in
		/// every case, so the alias fields always reflect the item.
		/// </summary>
		public override void UpdateItemFromControl(GeneralDataProviderItem Item)
		{
			if (PageState != FormStateEnum.List && IsPostBack)
			{
				Item.SetFieldValue(Item["Distrito"], CBDistrito.SelectedValue);

				// The date is stored as a day-first dd/MM/yyyy string; a cleared picker stores
				// DBNull.
				if (DatePicker1.SelectedDate != null)
					Item.SetFieldValue(Item["Data"], DatePicker1.SelectedDate.Value.ToString("dd/MM/yyyy"));
				else
					Item.SetFieldValue(Item["Data"], DBNull.Value);

				Item.SetFieldValue(Item["conteudo"], GEditor1.Content, true);
			}
			InitializeAlias(Item);
		}
		#endregion

		#region Load Data
		/// <summary>
		/// In List state the controls are ignored and the first item of the current page is read
		/// from the provider instead. During validation the aliases are set first, so
		/// PageProvider.Validate sees current field values. Auxiliary tables are filled only when
		/// inserting.
		/// </summary>
		public override GeneralDataProviderItem LoadItemFromControl(Boolean EnableValidation)
		{
			GeneralDataProviderItem Item = PageProvider.GetDataProviderItem(DataProvider);

			if (PageState != FormStateEnum.List)
			{
				Item.SetFieldValue(Item["Distrito"], CBDistrito.SelectedValue);

				if (DatePicker1.SelectedDate != null)
					Item.SetFieldValue(Item["Data"], DatePicker1.SelectedDate.Value.ToString("dd/MM/yyyy"));
				else
					Item.SetFieldValue(Item["Data"], DBNull.Value);

				Item.SetFieldValue(Item["conteudo"], GEditor1.Content, true);

			}
			else
			{
				Item = PageProvider.MainProvider.DataProvider.SelectItem(PageNumber, FormPositioningEnum.First);  
			}
			if (EnableValidation) 
			{	
				InitializeAlias(Item);
				
				if (PageState == FormStateEnum.Insert)
				{
					FillAuxiliarTables();
				}

				PageProvider.Validate(Item);
			}

			if (Item != null) PageErrors.Add(Item.Errors);
			return Item;
		}
		#endregion
		
		/// <summary>
		/// Together with its counterpart, this uses a throw to mean "no change". ShowFormulas
		/// catches the throw, so a checked box enables the combo, an unchecked one disables it, and
		/// in List state Enabled keeps its value. A null Checked value makes .Value throw, which
		/// the caller also swallows.
		/// </summary>
		public Boolean Enable_Formula_CBDistrito()
		{ 
			if (PageState != FormStateEnum.List) 
			{ 
				if (RadCheckBox1.Checked.Value)
				{ 
					return true; 
				} 
				else 
				{ 
					throw new Exception(); 
				} 
			} 
			else 
			{ 
				throw new Exception(); 
			} 
		} 


		public Boolean Disable_Formula_CBDistrito()
		{ 
			if (PageState != FormStateEnum.List) 
			{ 
				if (!RadCheckBox1.Checked.Value)
				{ 
					return false; 
				} 
				else 
				{ 
					throw new Exception(); 
				} 
			} 
			else 
			{ 
				throw new Exception(); 
			} 
		} 

		/// <summary>
		/// The date input accepts ten characters shaped as two digits, two digits and four digits,
		/// separated by slashes.
		/// </summary>
		public override void DefineMask()
		{	Mask.SetMask(DatePicker1.DateInput, "99/99/9999", 10, false);
		}

		public override void DefineStartScripts()
		{ 
		Utility.SetControlTabOnEnter(this.CBDistrito); 

		Utility.SetControlTabOnEnter(this.RadCheckBox1); 

		}

		/// <summary>
		/// Action is ignored: every call marks the three edit controls as editable.
		/// </summary>
		public override void DisableEnableControls(Boolean Action)
		{
		CBDistrito.Attributes.Add("EnableEdit","True"); 
		DatePicker1.Attributes.Add("EnableEdit","True"); 
		GEditor1.Attributes.Add("EnableEdit","True"); 
		}
		
		/// <summary>
		/// Because PageInsert is true, the List-state branch never applies, so controls are always
		/// marked editable after clearing.
		/// </summary>
		public override void ClearFields(Boolean ShouldClearFields)
		{ 
			if (ShouldClearFields)
			{
				CBDistrito.SelectedIndex = -1;
				CBDistrito.Text = "";
				DatePicker1.SelectedDate = null;
				GEditor1.Content = "";
			}
			if (!PageInsert && PageState == FormStateEnum.List)
				DisableEnableControls(false);
			else
				DisableEnableControls(true);
		}

		public override void ShowInitialValues()
		{ 	DatePicker1.SelectedDate = null;

		}
		public override void PageEdit()
		{ 
			base.PageEdit();
		}

		public override void ShowFormulas()
		{ 
			// The replacements change nothing on a second pass, because the escaped entities
			// contain no angle brackets, so repeated calls do not double-escape.
			Label20.Text = Label20.Text.Replace("<", "&lt;");
			Label20.Text = Label20.Text.Replace(">", "&gt;");
			Label47.Text = Label47.Text.Replace("<", "&lt;");
			Label47.Text = Label47.Text.Replace(">", "&gt;");
			Label18.Text = Label18.Text.Replace("<", "&lt;");
			Label18.Text = Label18.Text.Replace(">", "&gt;");
			Label21.Text = Label21.Text.Replace("<", "&lt;");
			Label21.Text = Label21.Text.Replace(">", "&gt;");
			try
			{ 
				 CBDistrito.Enabled = Enable_Formula_CBDistrito(); 
				 
				 
			}
			catch
			{ }
			
			try
			{ 
				 CBDistrito.Enabled = Disable_Formula_CBDistrito(); 
				 
				 
			}
			catch
			{ }
			
		}

		/// <summary>
		/// Each control is filled inside its own try block, so one bad field resets only that
		/// control. A null Item makes the Distrito and conteudo lookups throw, and the catch blocks
		/// clear those controls.
		/// </summary>
		public override void DefinePageContent(GeneralDataProviderItem Item)
		{ 			try
			{ 
				 String BoundFieldValue = Item["Distrito"].GetFormattedValue();
				
				 SelectComboItem(CBDistrito, PageProvider.CBDistritoProvider, BoundFieldValue);
				 CBDistrito.Attributes.Add("AllowFilter", "False");
				 
			}
			catch
			{
				CBDistrito.SelectedValue = "";
				CBDistrito.Text = "";
			}
			#region [Verification Empty String]
			try
			{ 
				if (Item != null)
				{
					// The value is formatted day-first and parsed back with Convert.ToDateTime; if
					// parsing fails, the picker is cleared.
					DatePicker1.SelectedDate = Convert.ToDateTime(Item["Data"].GetFormattedValue("dd/MM/yyyy"));
				}
				else
				{
					DatePicker1.SelectedDate = null;
				}
			}
			catch
			{
				DatePicker1.SelectedDate = null;
			}
			#endregion

			
			try
			{ 
				GEditor1.Content = Item["conteudo"].GetFormattedValue();
				
				 
			}
			catch
			{
				GEditor1.Content = "";
			}
			ApplyMasks(DatePicker1);
			
			InitializePageContent();
			base.DefinePageContent(Item);
		}

		/// <summary>
		/// A lookup happens only when the combo has no loaded items and Value is non-empty. If
		/// items are already loaded, or the value is empty or not found, text and selection are
		/// both cleared.
		/// </summary>
		private void SelectComboItem(RadComboBox Combo, GeneralDataProvider Provider, String Value)
		{ 
			if (Combo.Items.Count == 0 && !String.IsNullOrEmpty(Value))
			{ 
				GeneralDataProviderItem it = PageProvider.GetComboItem(Provider, Value);
			
				if (it != null)
				{ 
					Combo.Text = PageProvider.GetItemText(Provider, it);
					Combo.SelectedValue = PageProvider.GetItemValue(Provider, it).ToString();
					Combo.Attributes.Add("AllowFilter", "False");
				}
				else
				{
					Combo.Text = null;
					Combo.SelectedValue = null;
				}
			}
			else
			{
				Combo.Text = null;
				Combo.SelectedValue = null;
			}
		}

		/// <summary>
		/// A fresh dictionary is created on every call, so the Add calls below never collide with
		/// keys from an earlier call. Each parse falls back to a default; for example, a Distrito
		/// of "abc" makes int.Parse throw and leaves DistritoField at 0.
		/// </summary>
		public override void InitializeAlias(GeneralDataProviderItem Item)
		{
			PageProvider.AliasVariables = new Dictionary<string, object>();
			#region [Verification Empty String]
			try
			{ 
				if (Item != null)
				{
					DistritoField = int.Parse(Item["Distrito"].GetFormattedValue());
				}
				else
				{
					DistritoField = 0;
				}
			}
			catch
			{
				DistritoField = 0;
			}
			#endregion

			#region [Verification Empty String]
			try
			{ 
				if (Item != null)
				{
					DataField = Convert.ToDateTime(Item["Data"].GetFormattedValue("dd/MM/yyyy"));
				}
				else
				{
					DataField = null;
				}
			}
			catch
			{
				DataField = null;
			}
			#endregion

			try
			{ 
				conteudoField = Item["conteudo"].GetFormattedValue();
				 
			}
			catch
			{
				conteudoField = "";
			}
			#region [Verification Empty String]
			try
			{ 
				if (Item != null)
				{
					avisosField = Item["avisos"].GetFormattedValue();
				}
				else
				{
					avisosField = "";
				}
			}
			catch
			{
				avisosField = "";
			}
			#endregion

			#region [Verification Empty String]
			try
			{ 
				if (Item != null)
				{
					// The parse uses the current culture, and any format or overflow error resets
					// the code to 0.
					codAvisoField = long.Parse(Item["codAviso"].GetFormattedValue(), CultureInfo.CurrentCulture);
				}
				else
				{
					codAvisoField = 0;
				}
			}
			catch
			{
				codAvisoField = 0;
			}
			#endregion


			PageProvider.AliasVariables.Add("DistritoField", DistritoField); 
			PageProvider.AliasVariables.Add("DataField", DataField); 
			PageProvider.AliasVariables.Add("conteudoField", conteudoField); 
			PageProvider.AliasVariables.Add("avisosField", avisosField); 
			PageProvider.AliasVariables.Add("codAvisoField", codAvisoField); 
			PageProvider.AliasVariables.Add("ParamDataAviso", ParamDataAviso); 
			PageProvider.AliasVariables.Add("ParamCodAviso", ParamCodAviso); 
			// The page instance itself is exposed to the provider under BasePage.
			PageProvider.AliasVariables.Add("BasePage",this); 
		}

		/// <summary>
		/// On a successful save, the AJAX response calls the client function
		/// sweetAlert_SweetAlert1.
		/// </summary>
		protected void ___Form1_OnSaveSucceeded(PROJETO.DataProviders.GeneralDataProviderItem Item)
		{
			try
			{
				AjaxPanel.ResponseScripts.Add("sweetAlert_SweetAlert1();");
			}
			catch(Exception ex)
			{
				PageErrors.Add("Error", ex.Message);
				ShowErrors();
			}

		}
		
		/// <summary>
		/// After a removal the browser goes to the list page. A first, non-postback render uses a
		/// registered startup script, while a postback uses the AJAX response scripts. Failures in
		/// that inner step are swallowed.
		/// </summary>
		protected void ___Form1_OnRemoveSucceeded(PROJETO.DataProviders.GeneralDataProviderItem Item)
		{
			try
			{
				String NavigateTo;
				NavigateTo = ResolveUrl("~/Secretaria/Paginas/ListaAvisosPage.aspx");
				try
				{
				 	if (!IsPostBack)
					{
						ClientScript.RegisterStartupScript(GetType(), "OnRemoveSucceeded_Browser", "<script>NavigateBrowser('" + NavigateTo + "');</script>");
					}
				 	else
						AjaxPanel.ResponseScripts.Add("NavigateBrowser('" + NavigateTo + "');");
					}
					catch(Exception ex) 
					{ ex.ToString(); }
				}
				catch(Exception ex)
				{
					PageErrors.Add("Error", ex.Message);
					ShowErrors();
				}


		}

		/// <summary>
		/// The same fixed alert text is shown whatever caused the save to fail.
		/// </summary>
		protected void ___Form1_OnSaveFailed(PROJETO.DataProviders.GeneralDataProviderItem Item)
		{
			try
			{
				AjaxPanel.Alert("Data do aviso já cadastrada!");   
			}
			catch(Exception ex)
			{
				PageErrors.Add("Error", ex.Message);
				ShowErrors();
			}
		}

		public override void ExecuteServerCommandRequest(string CommandName, string TargetName, string[] Parameters)
		{
			ExecuteLocalCommandRequest(CommandName, TargetName, Parameters);
		}

		/// <summary>
		/// AllowFilter comes from the client request context and defaults to false when the key is
		/// absent. FillCombo's result sets EndOfItems, telling the combo whether more items remain.
		/// </summary>
		protected void ___CBDistrito_OnItemsRequested(object sender, RadComboBoxItemsRequestedEventArgs e)
		{ 
			KeyValuePair<string, Object> 
			BasePair = e.Context.FirstOrDefault(c=>c.Key == "AllowFilter");
			Boolean AllowFilter = false;
			if (BasePair.Value!=null)
				AllowFilter = Convert.ToBoolean(BasePair.Value);
			e.EndOfItems = PageProvider.FillCombo(PageProvider.CBDistritoProvider, sender as RadComboBox, e.NumberOfItems, e.Text, AllowFilter);
		}

		/// <summary>
		/// These overrides connect the base page's remove and save outcomes to the handlers above.
		/// </summary>
		public override void OnRemoveSucceeded(PROJETO.DataProviders.GeneralDataProviderItem Item){___Form1_OnRemoveSucceeded(Item);}
		public override void SaveSucceeded(PROJETO.DataProviders.GeneralDataProviderItem Item){___Form1_OnSaveSucceeded(Item);}
		public override void SaveFailed(PROJETO.DataProviders.GeneralDataProviderItem Item){___Form1_OnSaveFailed(Item);}
	}
}
