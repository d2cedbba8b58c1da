/*
 * Code-behind for a page that lists records of the "eventos" table in a RadGrid and a
 * RadScheduler. CreateProvider builds PageProvider, which holds one provider for the grid and one
 * for the scheduler. Every handler below reaches its data through that object, so CreateProvider
 * must run before any of them. The grid is filled on demand by Grid_NeedDataSource, which limits
 * it to rows dated from EnvironmentVariable.ActualDate onward and lets the provider do the paging.
 * Its insert, update and delete handlers pass extracted values to the grid provider and cancel the
 * command when that provider reports errors. Scheduler events pass appointments to the scheduler
 * provider and then reload every item.
 */
#pragma warning disable 1591

using System.Linq;

namespace PROJETO.DataPages {
    
    
    /// <summary>
    /// ListaAgendaPage
    /// </summary>
    public class ListaAgendaPage : GeneralDataPage, System.Web.SessionState.IRequiresSessionState {
        
        /// <summary>
        /// These fields hold the controls declared in the page markup under the same IDs; the code
        /// below uses Grid1, Scheduler1, Label4 and MainAjaxPanel, and the rest are not read in
        /// this class.
        /// </summary>
        protected Telerik.Web.UI.RadStyleSheetManager styleSheetManager;
        protected Telerik.Web.UI.RadCodeBlock HeaderCodeBlock;
        protected System.Web.UI.HtmlControls.HtmlHead Head1;
        protected Telerik.Web.UI.RadCodeBlock BodyCodeBlock;
        protected System.Web.UI.ScriptManager MainScriptManager;
        protected Telerik.Web.UI.RadWindowManager WindowSettings1;
        protected Telerik.Web.UI.RadLabel Label4;
        protected Telerik.Web.UI.RadButton Button17;
        protected Telerik.Web.UI.RadButton Button18;
        protected Telerik.Web.UI.RadButton Button27;
        protected System.Web.UI.HtmlControls.HtmlGenericControl Div1;
        protected Telerik.Web.UI.RadButton Button28;
        protected Telerik.Web.UI.RadButton Button29;
        protected Telerik.Web.UI.RadScheduler Scheduler1;
        protected Telerik.Web.UI.RadGrid Grid1;
        protected System.Web.UI.HtmlControls.HtmlGenericControl LayoutContainer1;
        protected PROJETO.Header_Secretaria gvLayoutHeader;
        protected PROJETO.Sidebar_Secretaria gvLayoutSidebar;
        protected Telerik.Web.UI.RadAjaxLoadingPanel ___Form1_AjaxLoading;
        protected Telerik.Web.UI.RadAjaxPanel MainAjaxPanel;
        protected System.Web.UI.HtmlControls.HtmlForm Form1;
        protected Telerik.Web.UI.RadCodeBlock EndCodeBlock;

        /// <summary>
        /// Page provider.
        /// </summary>
        protected PROJETO.DataProviders.PrvListaAgendaPageProvider PageProvider;
        
        /// <summary>
        /// Profile property.
        /// </summary>
        protected System.Web.Profile.DefaultProfile Profile {
            get {
                // Direct cast, so if the current profile is not a DefaultProfile, reading this
                // property throws InvalidCastException instead of returning null.
                return ((System.Web.Profile.DefaultProfile)(Context.Profile));
            }
        }
        
        /// <summary>
        /// ApplicationInstance property.
        /// </summary>
        protected ASP.global_asax ApplicationInstance {
            get {
                // Direct cast as well, so it throws InvalidCastException if the running
                // application instance is of another type.
                return ((ASP.global_asax)(Context.ApplicationInstance));
            }
        }

        /// <summary>
        /// FormID property
        /// </summary>
        public override string FormID {
            get {
                return "35181";
            }
        }

        /// <summary>
        /// TableName property
        /// </summary>
        public override string TableName {
            get {
                // Table whose records the page works on; the grid and scheduler providers read and
                // write the same fields (id, Data, Evento, Objetivo, Publico and the rest).
                return "eventos";
            }
        }

        /// <summary>
        /// DatabaseName property
        /// </summary>
        public override string DatabaseName {
            get {
                return "bradator_welvilix";
            }
        }

        /// <summary>
        /// PageName property
        /// </summary>
        public override string PageName {
            get {
                return "ListaAgendaPage.aspx";
            }
        }

        /// <summary>
        /// ProjectID property
        /// </summary>
        public override string ProjectID {
            get {
                return "25BD3B22";
            }
        }

        /// <summary>
        /// TableParameters property
        /// </summary>
        public override string TableParameters {
            get {
                // Returns the text "false", not a bool; the base page gets it as a string.
                return "false";
            }
        }

        /// <summary>
        /// PageInsert property
        /// </summary>
        public override bool PageInsert {
            get {
                // With PageInsert false, OnInit and ClearFields call DisableEnableControls(false)
                // whenever the page is in its normal state; the override of that method in this
                // class has an empty body.
                return false;
            }
        }

        /// <summary>
        /// CanEdit property.
        /// </summary>
        public override bool CanEdit {
            get {
                // Recomputed on every read through UpdateValidation, so the answer can change
                // within one request; the same holds for CanInsert and CanDelete below.
                return UpdateValidation();
            }
        }

        /// <summary>
        /// CanInsert property.
        /// </summary>
        public override bool CanInsert {
            get {
                return InsertValidation();
            }
        }

        /// <summary>
        /// CanDelete property.
        /// </summary>
        public override bool CanDelete {
            get {
                return DeleteValidation();
            }
        }

        /// <summary>
        /// CanView property.
        /// </summary>
        public override bool CanView {
            get {
                // Viewing is never restricted by this page, whatever the validation methods
                // return.
                return true;
            }
        }

        /// <summary>
        /// OpenInEditMode property.
        /// </summary>
        public override bool OpenInEditMode {
            get {
                return false;
            }
        }

        /// <summary>
        /// Create provider method.
        /// </summary>
        public override void CreateProvider() {
            // Hands the page itself to the provider; PageProvider stays null until this runs, and
            // every grid, scheduler and alias method below dereferences it.
            PageProvider = new DataProviders.PrvListaAgendaPageProvider(this);
        }

        /// <summary>
        /// Initialize page content method.
        /// </summary>
        private void InitializePageContent() {
        }

        /// <summary>
        /// GridRebind method.
        /// </summary>
        public override void GridRebind() {
            // Going back to page 0 keeps a shorter result from leaving the grid on a page past its
            // end; clearing DataSource before Rebind makes the grid raise NeedDataSource again, so
            // Grid_NeedDataSource refetches from the provider.
            Grid1.CurrentPageIndex = 0;
            Grid1.DataSource = null;
            Grid1.Rebind();
        }

        /// <summary>
        /// OnInit method.
        /// </summary>
        protected override void OnInit(System.EventArgs e) {
            // AjaxPanel is assigned before base.OnInit runs, so the base page already has the
            // panel when it initialises; the scripts added here are sent back with the response
            // and start in the browser after a 100 ms delay.
            base.AjaxPanel = MainAjaxPanel;
            if (IsPostBack) {
                // InitializeClient is queued only on postbacks, when the AJAX response has
                // replaced part of the page; RegisterClientValidateScript below is queued on every
                // request.
                base.AjaxPanel.ResponseScripts.Add("setTimeout(\"InitializeClient();\",100);");
            }
            base.AjaxPanel.ResponseScripts.Add("setTimeout(\"RegisterClientValidateScript();\",100);");
            if ((PageInsert == false)) {
                DisableEnableControls(false);
            }
            base.OnInit(e);
        }

        /// <summary>
        /// Update item from controls method.
        /// </summary>
        public override void UpdateItemFromControl(DataProviders.GeneralDataProviderItem Item) {
            if (((PageState != FormStateEnum.Normal) 
                        && (IsPostBack == true))) {
            }
            // The empty state check has no effect, so in every state this method only rebuilds the
            // alias variables from Item.
            InitializeAlias(Item);
        }

        /// <summary>
        /// Load item from controls method.
        /// </summary>
        public override DataProviders.GeneralDataProviderItem LoadItemFromControl(bool EnableValidation) {
            // Starts from a blank provider item; in the Normal state that item is replaced by the
            // main provider's record at PageNumber, so the item comes from stored data rather than
            // from the controls.
            DataProviders.GeneralDataProviderItem Item = PageProvider.GetDataProviderItem(DataProvider);
            if ((PageState != FormStateEnum.Normal)) {
            }
            else {
                Item = PageProvider.MainProvider.DataProvider.SelectItem(PageNumber, DataProviders.FormPositioningEnum.Current);
            }
          // Aliases are set before validation so the provider can read them through
          // AliasVariables; auxiliary tables are filled first only when the page is in the
          // TemporaryStored state.
          if ((EnableValidation == true)) {
              InitializeAlias(Item);
              if ((PageState == FormStateEnum.TemporaryStored)) {
                  FillAuxiliarTables();
              }
              PageProvider.Validate(Item);
          }
            // A null item is returned as is and adds nothing to PageErrors; otherwise its errors
            // are merged into the page errors whether or not validation ran.
            if ((Item != null)) PageErrors.Add(Item.Errors);
            return Item;
        }

        /// <summary>
        /// DefineMask method.
        /// </summary>
        public override void DefineMask() {
        }

        /// <summary>
        /// DefineStartScripts method.
        /// </summary>
        public override void DefineStartScripts() {
        }

        /// <summary>
        /// DisableEnableControls method.
        /// </summary>
        public override void DisableEnableControls(bool Action) {
        }

        /// <summary>
        /// ClearFields method.
        /// </summary>
        public override void ClearFields(bool ShouldClearFields) {
            // The empty block means no field is cleared here whatever ShouldClearFields says; only
            // the enabled state of the controls is decided.
            if (ShouldClearFields) {
            }
            // Because PageInsert is false on this page, controls are disabled exactly when
            // PageState is Normal and enabled in every other state.
            if (((PageInsert == false) 
                        && (PageState == FormStateEnum.Normal))) DisableEnableControls(false);
            else DisableEnableControls(true);
        }

        /// <summary>
        /// ShowInitialValues method.
        /// </summary>
        public override void ShowInitialValues() {
        }

        /// <summary>
        /// Edit page method.
        /// </summary>
        public override void PageEdit() {
            // Controls are enabled before base.PageEdit runs, so whatever the base edit step does
            // sees them editable.
            DisableEnableControls(true);
            base.PageEdit();
        }

        /// <summary>
        /// ShowFormulas method.
        /// </summary>
        public override void ShowFormulas() {
            // Escapes angle brackets so the label shows them as text instead of markup, for
            // example "a<b>" becomes "a&lt;b&gt;"; the two replacements do not affect each other,
            // so their order does not matter.
            Label4.Text = Label4.Text.Replace("<", "&lt;");
            Label4.Text = Label4.Text.Replace(">", "&gt;");
        }

        /// <summary>
        /// DefinePageContent method.
        /// </summary>
        public override void DefinePageContent(DataProviders.GeneralDataProviderItem Item) {
            // The local initialiser has an empty body, so the page content is defined only by the
            // base implementation.
            InitializePageContent();
            base.DefinePageContent(Item);
        }

        /// <summary>
        /// Event to initialize page alias variables.
        /// </summary>
        public override void InitializeAlias(DataProviders.GeneralDataProviderItem Item) {
            // A new dictionary on each call lets the Add calls at the end run on every call
            // without duplicate-key errors. Each field is then read in its own try block. A
            // missing field, a null Item or a value that fails to parse sets that field to its
            // default (0, null or "") without affecting the others. Integer and date fields are
            // parsed from the formatted text with the current culture. For example, a formatted id
            // of "12" gives 12, while an empty text throws FormatException and gives 0.
            PageProvider.AliasVariables = new System.Collections.Generic.Dictionary<string, object>();
            try {
                if ((Item != null)) {
                    // Id
                    idField = int.Parse(Item["id"].GetFormattedValue(), System.Globalization.CultureInfo.CurrentCulture);
                }
                else {
                    idField = 0;
                }
            }
            catch {
                idField = 0;
            }
            // The date is parsed with the current culture, so formatted text in another date order
            // either fails, which leaves DataField null, or is read with its day and month
            // swapped.
            try {
                if ((Item != null)) {
                    // Data
                    DataField = System.DateTime.Parse(Item["Data"].GetFormattedValue(), System.Globalization.CultureInfo.CurrentCulture);
                }
                else {
                    DataField = null;
                }
            }
            catch {
                DataField = null;
            }
            // Text fields are kept exactly as formatted and are never parsed, so only a missing
            // field or a null Item makes them empty.
            try {
                if ((Item != null)) {
                    // Horario
                    HorarioField = Item["Horario"].GetFormattedValue();
                }
                else {
                    HorarioField = "";
                }
            }
            catch {
                HorarioField = "";
            }
            try {
                if ((Item != null)) {
                    // Evento
                    EventoField = Item["Evento"].GetFormattedValue();
                }
                else {
                    EventoField = "";
                }
            }
            catch {
                EventoField = "";
            }
            try {
                if ((Item != null)) {
                    // Local
                    LocalField = Item["Local"].GetFormattedValue();
                }
                else {
                    LocalField = "";
                }
            }
            catch {
                LocalField = "";
            }
            // Distrito, Mes, Ano and Numero follow the same rule as id: any text that int.Parse
            // rejects under the current culture, including an empty string or a number beyond
            // Int32, becomes 0.
            try {
                if ((Item != null)) {
                    // Distrito
                    DistritoField = int.Parse(Item["Distrito"].GetFormattedValue(), System.Globalization.CultureInfo.CurrentCulture);
                }
                else {
                    DistritoField = 0;
                }
            }
            catch {
                DistritoField = 0;
            }
            try {
                if ((Item != null)) {
                    // Mês
                    MesField = int.Parse(Item["Mes"].GetFormattedValue(), System.Globalization.CultureInfo.CurrentCulture);
                }
                else {
                    MesField = 0;
                }
            }
            catch {
                MesField = 0;
            }
            try {
                if ((Item != null)) {
                    // Ano
                    AnoField = int.Parse(Item["Ano"].GetFormattedValue(), System.Globalization.CultureInfo.CurrentCulture);
                }
                else {
                    AnoField = 0;
                }
            }
            catch {
                AnoField = 0;
            }
            try {
                if ((Item != null)) {
                    // Objetivo
                    ObjetivoField = Item["Objetivo"].GetFormattedValue();
                }
                else {
                    ObjetivoField = "";
                }
            }
            catch {
                ObjetivoField = "";
            }
            try {
                if ((Item != null)) {
                    // Publico
                    PublicoField = Item["Publico"].GetFormattedValue();
                }
                else {
                    PublicoField = "";
                }
            }
            catch {
                PublicoField = "";
            }
            try {
                if ((Item != null)) {
                    // Número
                    NumeroField = int.Parse(Item["Numero"].GetFormattedValue(), System.Globalization.CultureInfo.CurrentCulture);
                }
                else {
                    NumeroField = 0;
                }
            }
            catch {
                NumeroField = 0;
            }
            try {
                if ((Item != null)) {
                    // Função
                    FuncaoField = Item["Funcao"].GetFormattedValue();
                }
                else {
                    FuncaoField = "";
                }
            }
            catch {
                FuncaoField = "";
            }

            // Each key repeats the name of the public field it copies, so code reading
            // AliasVariables sees the same values as the fields; "BasePage" hands over the page
            // object itself.
            PageProvider.AliasVariables.Add("idField", idField);
            PageProvider.AliasVariables.Add("DataField", DataField);
            PageProvider.AliasVariables.Add("HorarioField", HorarioField);
            PageProvider.AliasVariables.Add("EventoField", EventoField);
            PageProvider.AliasVariables.Add("LocalField", LocalField);
            PageProvider.AliasVariables.Add("DistritoField", DistritoField);
            PageProvider.AliasVariables.Add("MesField", MesField);
            PageProvider.AliasVariables.Add("AnoField", AnoField);
            PageProvider.AliasVariables.Add("ObjetivoField", ObjetivoField);
            PageProvider.AliasVariables.Add("PublicoField", PublicoField);
            PageProvider.AliasVariables.Add("NumeroField", NumeroField);
            PageProvider.AliasVariables.Add("FuncaoField", FuncaoField);
            PageProvider.AliasVariables.Add("BasePage", this);
        }

        /// <summary>
        /// Method called onload complete.
        /// </summary>
        protected override void OnLoadComplete(System.EventArgs e) {
            // Runs on every request after the load handlers, so the scheduler always gets the full
            // set of stored items; the appointment handlers below also reset this source after
            // they change data.
            Scheduler1.DataSource = GetSchedulerProvider(Scheduler1).DataProvider.SelectAllItems();
            base.OnLoadComplete(e);
        }

        /// <summary>
        /// Executes the passed command.
        /// </summary>
        public override void ExecuteServerCommandRequest(string CommandName, string TargetName, string[] Parameters) {
            // Server commands are passed on unchanged to the local command handler; this page adds
            // no handling of its own.
            ExecuteLocalCommandRequest(CommandName, TargetName, Parameters);
        }

        /// <summary>
        /// LoadItemFromGridControl method.
        /// </summary>
        public override DataProviders.GeneralDataProviderItem LoadItemFromGridControl(bool EnableValidation, string GridId) {
            // Only "Grid1" is handled, so for any other id the method returns null. It reuses the
            // grid provider's current item when one exists and otherwise starts a blank item.
            DataProviders.GeneralDataProviderItem Item = null;
		  switch (GridId) {
                case "Grid1":
                    if ((PageProvider.ListaAgendaPage_Grid1Provider.DataProvider.Item == null)) {
                        Item = PageProvider.ListaAgendaPage_Grid1Provider.GetDataProviderItem();
                    }
                    else {
                        Item = PageProvider.ListaAgendaPage_Grid1Provider.DataProvider.Item;
                    }
                    // Relation fields are set first, so the four SetFieldValue calls after it
                    // overwrite any of the same fields with the values posted from the grid.
                    PageProvider.ListaAgendaPage_Grid1Provider.RaiseSetRelationFields(PageProvider.ListaAgendaPage_Grid1Provider, Item);
                    Item.SetFieldValue(Item["Data"], PageProvider.ListaAgendaPage_Grid1Provider.GridData["Data"]);
                    Item.SetFieldValue(Item["Evento"], PageProvider.ListaAgendaPage_Grid1Provider.GridData["Evento"]);
                    Item.SetFieldValue(Item["Objetivo"], PageProvider.ListaAgendaPage_Grid1Provider.GridData["Objetivo"]);
                    Item.SetFieldValue(Item["Publico"], PageProvider.ListaAgendaPage_Grid1Provider.GridData["Publico"]);
                    // The grid provider's own aliases are refreshed from the filled item before
                    // validation, so validation sees the posted values.
                    PageProvider.ListaAgendaPage_Grid1Provider.InitializeAlias(Item);
                    if ((EnableValidation == true)) {
                        PageProvider.ListaAgendaPage_Grid1Provider.Validate(Item);
                    }
                    break;
            }
            return Item;
        }

        /// <summary>
        /// Set grid permissions
        /// </summary>
        public override void setGridPerm() {
            // Hides parts of the grid to match the allowed operations: the command bar when
            // inserting is not allowed, the first column when it is the edit column and updating
            // is not allowed, and the last column when it is a Delete button and deleting is not
            // allowed.
            if ((PageOperations.AllowInsert == false)) {
                Grid1.MasterTableView.CommandItemDisplay = Telerik.Web.UI.GridCommandItemDisplay.None;
            }
            if (((Grid1.Columns[0] is Telerik.Web.UI.GridEditCommandColumn) 
                        && (PageOperations.AllowUpdate == false))) {
                Grid1.Columns[0].Visible = false;
            }
            // The count check guards the last-column lookup; for an empty column list, Count - 1
            // would be -1.
            if (((0 < Grid1.Columns.Count) 
                        && (Grid1.Columns[(Grid1.Columns.Count - 1)] is Telerik.Web.UI.GridButtonColumn) 
                        && ((Grid1.Columns[(Grid1.Columns.Count - 1)] as Telerik.Web.UI.GridButtonColumn).CommandName == "Delete") 
                        && (PageOperations.AllowDelete == false))) {
                Grid1.Columns[(Grid1.Columns.Count - 1)].Visible = false;
            }
        }

        /// <summary>
        /// Grid1_ItemCreated method.
        /// </summary>
        protected void Grid1_ItemCreated(object sender, Telerik.Web.UI.GridItemEventArgs e) {
            // Only editable items that are being edited are touched, so plain display rows pass
            // through with no setup.
            if (((e.Item is Telerik.Web.UI.GridEditableItem) && e.Item.IsInEditMode)) {
                // Toggles the edit column's header width: a visible column at 20 px becomes 70 px,
                // and any other state becomes 20 px, so each edited item created flips it again.
                if (((Grid1.Columns[0].ColumnType == "GridEditCommandColumn")
                            && (PageOperations.AllowUpdate == true))) {
                    if (((Grid1.Columns[0].HeaderStyle.Width == System.Web.UI.WebControls.Unit.Pixel(20))
                                && Grid1.Columns[0].Visible)) {
                        Grid1.Columns[0].HeaderStyle.Width = System.Web.UI.WebControls.Unit.Pixel(70);
                    }
                    else {
                        Grid1.Columns[0].HeaderStyle.Width = System.Web.UI.WebControls.Unit.Pixel(20);
                    }
                }
                Telerik.Web.UI.GridEditableItem editedItem = ((Telerik.Web.UI.GridEditableItem)(e.Item));
                // Expects GridColumn1 to be a date-time column; with another editor type, the "as"
                // cast yields null and reading PickerControl throws NullReferenceException.
                Telerik.Web.UI.RadDatePicker dataPicker = (editedItem.EditManager.GetColumnEditor("GridColumn1") as Telerik.Web.UI.GridDateTimeColumnEditor).PickerControl;
                dataPicker.Width = System.Web.UI.WebControls.Unit.Pixel(78);
                // These attributes are read by the jQuery validationEngine attached to #Grid1
                // below; funcCall makes it run the client function GridColumn1_Validation and show
                // the message when that check fails.
                dataPicker.DateInput.Attributes.Add("data-validation-engine", "validate[funcCall[GridColumn1_Validation]]");
                dataPicker.DateInput.Attributes.Add("data-validation-message", "Data não pode ser vazio!");
                // The mask dd/MM/yyyy needs 10 characters: 2 for the day, 1 separator, 2 for the
                // month, 1 separator and 4 for the year.
                PROJETO.Mask.SetMask(dataPicker.DateInput, "dd/MM/yyyy", 10, false);
                dataPicker.DateInput.Attributes.Add("onblur", "OnMaskBlur();");
                dataPicker.DateInput.Attributes.Add("isGrid", "true");
                ApplyMasks(dataPicker.DateInput);
                // Evento gets a required-field check like the date, Objetivo only gets a width,
                // and Publico, set up next, gets a mask but no validation message.
                System.Web.UI.WebControls.TextBox eventoTextBox = (editedItem.EditManager.GetColumnEditor("GridColumn2") as Telerik.Web.UI.GridTextBoxColumnEditor).TextBoxControl;
                eventoTextBox.Width = System.Web.UI.WebControls.Unit.Pixel(78);
                eventoTextBox.Attributes.Add("data-validation-engine", "validate[funcCall[GridColumn2_Validation]]");
                eventoTextBox.Attributes.Add("data-validation-message", "Evento não pode ser vazio!");
                System.Web.UI.WebControls.TextBox objetivoTextBox = (editedItem.EditManager.GetColumnEditor("GridColumn3") as Telerik.Web.UI.GridTextBoxColumnEditor).TextBoxControl;
                objetivoTextBox.Width = System.Web.UI.WebControls.Unit.Pixel(78);
                System.Web.UI.WebControls.TextBox publicoTextBox = (editedItem.EditManager.GetColumnEditor("GridColumn4") as Telerik.Web.UI.GridTextBoxColumnEditor).TextBoxControl;
                publicoTextBox.Width = System.Web.UI.WebControls.Unit.Pixel(78);
                // Mask "@!" with a limit of 45 characters; the blur handler and the isGrid
                // attribute mark it as a mask inside the grid, as with the date input.
                PROJETO.Mask.SetMask(publicoTextBox, "@!", 45, false);
                publicoTextBox.Attributes.Add("onblur", "OnMaskBlur();");
                publicoTextBox.Attributes.Add("isGrid", "true");
                ApplyMasks(publicoTextBox);
                // Sent back with the AJAX response, so the validation engine is attached after the
                // edit inputs and their attributes exist in the browser.
                base.AjaxPanel.ResponseScripts.Add("jQuery(\"#Grid1\").validationEngine();");
                // The shared finishing step runs after every editor in this item has been
                // configured.
                GridItemCreatedFinished(sender, e);
            }
        }

        /// <summary>
        /// Grid1_ItemDataBound method.
        /// </summary>
        protected void Grid1_ItemDataBound(object sender, Telerik.Web.UI.GridItemEventArgs e) {
            // In the pager row, the page-size combo and its label are hidden, so users can move
            // between pages but cannot change the page size.
            if ((e.Item is Telerik.Web.UI.GridPagerItem)) {
                Telerik.Web.UI.GridPagerItem ItemPager = ((Telerik.Web.UI.GridPagerItem)(e.Item));
                Telerik.Web.UI.RadComboBox PageSizeComboBox = ((Telerik.Web.UI.RadComboBox)(ItemPager.FindControl("PageSizeComboBox")));
                PageSizeComboBox.Visible = false;
                System.Web.UI.WebControls.Label ChangePageSizeLabel = ((System.Web.UI.WebControls.Label)(ItemPager.FindControl("ChangePageSizeLabel")));
                ChangePageSizeLabel.Visible = false;
            }
        }

        /// <summary>
        /// Grid1 item command method.
        /// </summary>
        protected void Grid1_ItemCommand(object source, Telerik.Web.UI.GridCommandEventArgs e) {
            Telerik.Web.UI.RadGrid Grid = ((Telerik.Web.UI.RadGrid)(source));
            if ((e.CommandName == "InitInsert")) {
                // Starting an insert closes open row editors, and starting an edit closes the
                // insert form, so the grid never shows both at once.
                Grid.MasterTableView.ClearEditItems();
            }
            if ((e.CommandName == "Edit")) {
                e.Item.OwnerTableView.IsItemInserted = false;
            }
            // Collapses every other expanded row, so after the command runs only the clicked row
            // can stay expanded.
            if ((e.CommandName == "ExpandCollapse")) {
                foreach (Telerik.Web.UI.GridItem item in e.Item.OwnerTableView.Items) {
                    if ((item.Expanded && (item != e.Item))) {
                        item.Expanded = false;
                    }
                }
            }
            if (((e.CommandName == "ExportToWord") 
                        || ((e.CommandName == "ExportToPdf") 
                        || ((e.CommandName == "ExportToExcel") 
                        || (e.CommandName == "ExportToCsv"))))) {
                // For the four export commands, paging is turned off and ignored, so the export
                // covers every row and not just the current page.
                Grid.AllowPaging = false;
                Grid.ExportSettings.IgnorePaging = true;
                Grid.ExportSettings.OpenInNewWindow = true;
            }

            // Any other command on an existing data row (not an insert row, and not Cancel, Update
            // or Insert) first makes that row's record the grid provider's current item, so the
            // command handling below reads its values.
            if ((((e.Item is Telerik.Web.UI.GridDataItem)
                        && ((e.Item as Telerik.Web.UI.GridDataInsertItem) == null)
                        && ((e.Item as Telerik.Web.UI.GridEditFormInsertItem) == null)
                        && (e.CommandName != "Cancel")
                        && (e.CommandName != "Update")
                        && (e.CommandName != "Insert")) 
                        == true)) {
                var gridProvider = GetGridProvider(Grid);
                System.Collections.Hashtable keys = new System.Collections.Hashtable();
                Telerik.Web.UI.GridEditableItem editableItem = ((Telerik.Web.UI.GridDataItem)e.Item);
                // A numeric CommandArgument picks the row at that index of the owner table instead
                // of the row that raised the command; text that is not an integer is ignored.
                if (((e.CommandArgument != null) && e.CommandArgument.ToString() != string.Empty)) {
                  int indice = 0;
                  if(int.TryParse(e.CommandArgument.ToString(), out indice)) editableItem = e.Item.OwnerTableView.Items[indice];
                }
                editableItem.ExtractValues(keys);
                // Data key values overwrite the extracted values: each key is stored under the
                // provider field alias when one exists, and under the raw key name when the alias
                // is "".
                foreach(string dataKeyName in editableItem.OwnerTableView.DataKeyNames)
                {
                  if(gridProvider.DataProvider.Item.GetFieldAliasByFieldName(dataKeyName) != "")
                    keys[gridProvider.DataProvider.Item.GetFieldAliasByFieldName(dataKeyName)] = editableItem.GetDataKeyValue(dataKeyName);
                  else
                    keys[dataKeyName] = editableItem.GetDataKeyValue(dataKeyName);
                }
                gridProvider.SelectItem(this, Grid.ID, keys);
                // GridColumn5 opens AgendaPage for the selected record; for id 7 the built URL
                // ends in ?ParamId=7.
                switch (e.CommandName) {
                    case ("GridColumn5"):
                        try {
                            var script = ResolveUrl(@"~/Secretaria/Paginas/AgendaPage.aspx?ParamId={ParamId}");
                            // Convert.ToInt32 throws on an id that is not numeric, which is caught
                            // by the outer block and shown as a page error.
                            script = script.Replace("{ParamId}", System.Convert.ToInt32(gridProvider.DataProvider.Item["id"].GetValue()).ToString());
                            try {
                                // On the first request the navigation is a startup script; on
                                // postbacks it is added to the AJAX panel's response scripts, and
                                // any failure while adding the script is ignored.
                                if ((IsPostBack == false)) {
                                    Page.ClientScript.RegisterStartupScript(GetType(), "OnLinkClick_Browser", "<script>NavigateBrowser('" + script + "');</script>");
                                }
                                else {
                                    base.AjaxPanel.ResponseScripts.Add("NavigateBrowser('" + script + "');");
                                }
                            }
                            catch (System.Exception) {
                            }
                        }
                        catch (System.Exception ex) {
                            PageErrors.Add("Error", ex.Message);
                            ShowErrors();
                        }
                        break;
                }
            }
        }

        /// <summary>
        /// RefreshOnNavigation method.
        /// </summary>
        public override void RefreshOnNavigation() {
            // Closes any open row editor and the insert form, so moving to another record does not
            // leave a grid form open.
            Grid1.MasterTableView.ClearEditItems();
            Grid1.MasterTableView.IsItemInserted = false;
        }

        /// <summary>
        /// Grid1_Init method.
        /// </summary>
        protected void Grid_Init(object sender, System.EventArgs e) {
            // Removes the Between and NotBetween options from the filter menu. The index grows
            // only when nothing is removed, because RemoveAt shifts the later items down. For
            // example, with [A, Between, NotBetween, B], i stays at 1 for both removals, and then
            // B is kept.
            Telerik.Web.UI.RadGrid radGrid = ((Telerik.Web.UI.RadGrid)(sender));
            Telerik.Web.UI.GridFilterMenu menu = radGrid.FilterMenu;
            int i = 0;
            while ((i < menu.Items.Count)) {
                if (((menu.Items[i].Value == "Between") 
                            || (menu.Items[i].Value == "NotBetween"))) {
                    menu.Items.RemoveAt(i);
                }
                else {
                    i = (i + 1);
                }
            }
        }

        /// <summary>
        /// Grid1_NeedDataSource method.
        /// </summary>
        protected void Grid_NeedDataSource(object source, Telerik.Web.UI.GridNeedDataSourceEventArgs e) {
            // The filter and default order are set first. The user's sort expressions then replace
            // that order.
            int pDataCount = 0;
            Telerik.Web.UI.RadGrid grid = ((Telerik.Web.UI.RadGrid)(source));
            InitializeGridData(grid);
            if ((grid.MasterTableView.SortExpressions.Count > 0)) {
                string orderBy = "";
                foreach (Telerik.Web.UI.GridSortExpression sortExpr in grid.MasterTableView.SortExpressions) {
                    // Builds "col1 ASC, col2 DESC, " from the grid sort list, passing each field
                    // name through Dao.PoeColAspas; the next line drops the final two characters,
                    // the trailing ", ".
                    orderBy = (orderBy + (GetGridProvider(grid).DataProvider.Dao.PoeColAspas(sortExpr.FieldName) + (" " + (sortExpr.SortOrderAsString() + ", "))));
                }
                GetGridProvider(grid).DataProvider.OrderBy = orderBy.Remove((orderBy.Length - 2));
            }
            // The provider returns only the rows of the current page, together with the total row
            // count; VirtualItemCount gives the grid that total, so the pager covers the whole
            // result while only one page is loaded.
            grid.DataSource = GetGridProvider(grid).DataProvider.SelectItems(grid.CurrentPageIndex, grid.PageSize, out pDataCount);
            grid.VirtualItemCount = pDataCount;
        }

        /// <summary>
        /// Grid1_UpdateCommand method.
        /// </summary>
        protected void Grid_UpdateCommand(object source, Telerik.Web.UI.GridCommandEventArgs e) {
            // FillGridValues returns the new values and the old key values. The new values go
            // through DefineGridInsertValues before the update.
            Telerik.Web.UI.GridEditableItem editedItem = ((Telerik.Web.UI.GridEditableItem)(e.Item));
            Telerik.Web.UI.RadGrid Grid = ((Telerik.Web.UI.RadGrid)(source));
            System.Tuple<System.Collections.Hashtable, System.Collections.Hashtable> tuple = FillGridValues(editedItem, Grid);
            GetGridProvider(Grid).UpdateItem(this, Grid.ID, DefineGridInsertValues(Grid.ID, tuple.Item1), tuple.Item2);
            // When the provider reports errors, the update is cancelled so the edit form stays
            // open, and the errors are copied to the page. Otherwise the grid is refetched and the
            // current record shown again.
            if ((GetGridProvider(Grid).PageErrors != null)) {
                e.Canceled = true;
                PageErrors.Add(GetGridProvider(Grid).PageErrors);
            }
            else {
                Grid.DataSource = null;
                Grid.Rebind();
                PageShow(DataProviders.FormPositioningEnum.Current, true, false, false);
            }
        }

        /// <summary>
        /// Grid1_InsertCommand method.
        /// </summary>
        protected void Grid_InsertCommand(object source, Telerik.Web.UI.GridCommandEventArgs e) {
            Telerik.Web.UI.GridEditableItem editedItem = ((Telerik.Web.UI.GridEditableItem)(e.Item));
            Telerik.Web.UI.RadGrid Grid = ((Telerik.Web.UI.RadGrid)(source));
            System.Collections.Hashtable newValues = new System.Collections.Hashtable();
            // Inserted rows have no old keys, so the values are read straight from the item and
            // FillGridValues is not needed.
            e.Item.OwnerTableView.ExtractValuesFromItem(newValues, editedItem);
            GetGridProvider(Grid).InsertItem(this, Grid.ID, DefineGridInsertValues(Grid.ID, newValues));
            if ((GetGridProvider(Grid).PageErrors != null)) {
                e.Canceled = true;
                PageErrors.Add(GetGridProvider(Grid).PageErrors);
            }
            else PageShow(DataProviders.FormPositioningEnum.Current, true, false, false);
        }

        /// <summary>
        /// Grid1_DeleteCommand method.
        /// </summary>
        protected void Grid_DeleteCommand(object source, Telerik.Web.UI.GridCommandEventArgs e) {
            Telerik.Web.UI.RadGrid Grid = ((Telerik.Web.UI.RadGrid)(source));
            // Deletes only the clicked row; DeleteGrid is told not to clear the whole grid.
            DeleteGrid(Grid, false, ((Telerik.Web.UI.GridEditableItem)(e.Item)));
            if ((GetGridProvider(Grid).PageErrors != null)) {
                e.Canceled = true;
                PageErrors.Add(GetGridProvider(Grid).PageErrors);
            }
            else PageShow(DataProviders.FormPositioningEnum.Current, true, false, false);
        }

        /// <summary>
        /// DeleteChildItens method.
        /// </summary>
        public override void DeleteChildItens() {
            base.DeleteChildItens();
        }

        /// <summary>
        /// DeleteGrid method
        /// </summary>
        public void DeleteGrid(Telerik.Web.UI.RadGrid Grid, bool DeleteAllItems, Telerik.Web.UI.GridEditableItem SingleItem) {
            // In single mode, the row at SingleItem.ItemIndex is deleted once, the grid is rebound
            // and the method returns. In delete-all mode, the grid is reloaded from page 0 and
            // each row on it is deleted. Then the grid is rebound and the loop repeats, until the
            // grid is empty or an error is recorded.
            int Index = 0;
            if (!DeleteAllItems)
                Index = SingleItem.ItemIndex;
            else {
                Grid.DataSource = null;
                Grid.CurrentPageIndex = 0;
                Grid.Rebind();
            }
            // The check on PageErrors ends delete-all as soon as any deletion reports errors,
            // instead of retrying rows that stay in the grid.
            while ((Grid.Items.Count != 0) && (PageErrors.Count == 0)) {
                for (int i = Index; (Grid.MasterTableView.Items.Count > i); i++) {
                    System.Tuple<System.Collections.Hashtable, System.Collections.Hashtable> tuple = FillGridValues(Grid.MasterTableView.Items[i], Grid);
                    GetGridProvider(Grid).DeleteItem(this, Grid.ID, tuple.Item1, tuple.Item2);
                    if ((GetGridProvider(Grid).PageErrors != null)) PageErrors.Add(GetGridProvider(Grid).PageErrors);
                    if (!DeleteAllItems) {
                        break;
                    }
                }
                Grid.DataSource = null;
                if (DeleteAllItems) Grid.CurrentPageIndex = 0;
                // If the deleted row was the only one on a page after the first, the grid steps
                // back one page; deleting the lone row on page index 2 leaves the grid on index 1.
                if (((!DeleteAllItems && (Grid.Items.Count == 1)) && (Grid.CurrentPageIndex > 0))) Grid.CurrentPageIndex = (Grid.CurrentPageIndex - 1);
                Grid.Rebind();
                if (!DeleteAllItems) return;
            }
        }

        /// <summary>
        /// Fill Grid item values
        /// </summary>
        private System.Tuple<System.Collections.Hashtable, System.Collections.Hashtable> FillGridValues(Telerik.Web.UI.GridEditableItem editableItem, Telerik.Web.UI.RadGrid Grid) {
            // New values are read from the item, and oldKeys is a shallow copy taken before any
            // key is added. For rows that already exist, each data key is added to keys under its
            // own name when missing. In oldKeys it is stored under the provider field whose Name
            // equals the key. Every data key name must match such a field. Otherwise nameColumn is
            // null and the Hashtable calls throw ArgumentNullException.
            var keys = new System.Collections.Hashtable();
            editableItem.OwnerTableView.ExtractValuesFromItem(keys, editableItem);
            var oldKeys = keys.Clone() as System.Collections.Hashtable;
            if((editableItem is Telerik.Web.UI.GridDataInsertItem) == false && (editableItem is Telerik.Web.UI.GridEditFormInsertItem) == false)
            {
              foreach(var key in Grid.MasterTableView.DataKeyNames)
              {
                var nameColumn = GetGridProvider(Grid).DataProvider.Item.Fields.Where(f => f.Value.Name == key).Select(f => f.Key).FirstOrDefault();
                if(keys.ContainsKey(key) == false) keys.Add(key, editableItem.GetDataKeyValue(key));
                if(oldKeys.ContainsKey(nameColumn) == false)
                {
                  oldKeys.Add(nameColumn, editableItem.GetDataKeyValue(key));
                }
                else
                  oldKeys[nameColumn] = editableItem.GetDataKeyValue(key);
              }
            }
            return new System.Tuple<System.Collections.Hashtable, System.Collections.Hashtable>(keys, oldKeys);
        }

        /// <summary>
        /// Initialize public vars on Grid_NeedDataSource
        /// </summary>
        private void InitializeGridData(Telerik.Web.UI.RadGrid Grid) {
            // Restricts Grid1 to rows whose Data is on or after EnvironmentVariable.ActualDate. A
            // filter that is not blank is kept and combined as "((F) AND (C >= D))", where F is
            // the old filter, C the Data column text and D the date literal. A blank filter is
            // replaced by "C >= D".
            string GridId = Grid.ID;
		    switch(GridId)
            {
                case "Grid1":
                    try {
                        if (((GetGridProvider(Grid).DataProvider.FiltroAtual != null)
                                    && (GetGridProvider(Grid).DataProvider.FiltroAtual.Trim().Length > 0))) {
                            GetGridProvider(Grid).DataProvider.FiltroAtual = ((("((" 
                                            + (GetGridProvider(Grid).DataProvider.FiltroAtual + (") AND (" + (base.Dao.PoeColAspas("Data") + (" >= " + (base.Dao.ToSql(new COMPONENTS.Data.DateField("", base.Dao.DateFormat, PROJETO.EnvironmentVariable.ActualDate).GetFormattedValue(), COMPONENTS.Data.FieldType.Date, true) + ")"))))))) 
                                        + ")");
                        }
                        else {
                            GetGridProvider(Grid).DataProvider.FiltroAtual = (base.Dao.PoeColAspas("Data") + (" >= " + base.Dao.ToSql(new COMPONENTS.Data.DateField("", base.Dao.DateFormat, PROJETO.EnvironmentVariable.ActualDate).GetFormattedValue(), COMPONENTS.Data.FieldType.Date, true)));
                        }
                    }
                    catch {
                        // If building the filter throws, "1 = 2" is used, which matches no row, so
                        // the grid shows nothing instead of unfiltered data.
                        GetGridProvider(Grid).DataProvider.FiltroAtual = "1 = 2";
                    }
                    break;
            }
            switch(GridId)
            {
                case "Grid1":
                    // Default order by date ascending; Grid_NeedDataSource replaces it when the
                    // user has sorted the grid.
                    GetGridProvider(Grid).DataProvider.OrderBy = "[Data] Asc";
                    break;
            }
        }

        /// <summary>
        /// GetGridProvider method
        /// </summary>
        public override DataProviders.GeneralGridProvider GetGridProvider(Telerik.Web.UI.RadGrid Grid) {
		    // Only Grid1 has a provider; any other grid gets null, and the grid handlers above
		    // dereference the result without checking it.
		    switch(Grid.ID)
            {
                case "Grid1":
                    return PageProvider.ListaAgendaPage_Grid1Provider;
            }
            return null;
        }

        /// <summary>
        /// LoadItemFromSchedulerControl method.
        /// </summary>
        public override DataProviders.GeneralDataProviderItem LoadItemFromSchedulerControl(bool EnableValidation, string SchedulerId) {
            // Copies appointment values into the scheduler provider's item: ID to id, Subject to
            // Evento and Description to Objetivo. A scheduler other than Scheduler1 leaves Item
            // null and falls through to the base implementation.
            DataProviders.GeneralDataProviderItem Item = null;
		  switch (SchedulerId) {
                case "Scheduler1":
                    if ((PageProvider.PrvListaAgenda_Scheduler1SchedulerProvider.DataProvider.Item == null)) {
                        Item = PageProvider.PrvListaAgenda_Scheduler1SchedulerProvider.GetDataProviderItem();
                    }
                    else {
                        Item = PageProvider.PrvListaAgenda_Scheduler1SchedulerProvider.DataProvider.Item;
                    }
                    Item.SetFieldValue(Item["id"], PageProvider.PrvListaAgenda_Scheduler1SchedulerProvider.SchedulerData.ID, false);
                    Item.SetFieldValue(Item["Evento"], PageProvider.PrvListaAgenda_Scheduler1SchedulerProvider.SchedulerData.Subject, false);
                    Item.SetFieldValue(Item["Objetivo"], PageProvider.PrvListaAgenda_Scheduler1SchedulerProvider.SchedulerData.Description);
                    Item.SetFieldValue(Item["Data"], PageProvider.PrvListaAgenda_Scheduler1SchedulerProvider.SchedulerData.Start, false);
                    // Both Start and End are written to Data, and this second write wins, so Data
                    // ends up holding the appointment's End.
                    Item.SetFieldValue(Item["Data"], PageProvider.PrvListaAgenda_Scheduler1SchedulerProvider.SchedulerData.End, false);
                    break;
            }
            if ((Item != null)) {
                return Item;
            }
            return base.LoadItemFromSchedulerControl(EnableValidation, SchedulerId);
        }

        /// <summary>
        /// GetSchedulerProvider method
        /// </summary>
        public DataProviders.GeneralSchedulerProvider GetSchedulerProvider(Telerik.Web.UI.RadScheduler Scheduler) {
            // Only Scheduler1 is mapped; the appointment handlers call the result directly, so
            // they expect Scheduler1.
            switch(Scheduler.ID)
            {
                case "Scheduler1":
                    return PageProvider.PrvListaAgenda_Scheduler1SchedulerProvider;
            }
            return null;
        }

        /// <summary>
        /// getOldAppointment method
        /// </summary>
        public System.Collections.Hashtable getOldAppointment(Telerik.Web.UI.RadScheduler Scheduler, Telerik.Web.UI.Appointment App) {
            // Collects the appointment's values keyed by field name. For Scheduler1, "Data" is
            // added with Start and then overwritten with End through the indexer, matching
            // LoadItemFromSchedulerControl. A second Add would throw on the duplicate key. For
            // other schedulers the table is empty.
            System.Collections.Hashtable Table = new System.Collections.Hashtable();
            switch (Scheduler.ID) {
                case "Scheduler1":
                    Table.Add("id", App.ID);
                    Table.Add("Evento", App.Subject);
                    Table.Add("Data", App.Start);
                    Table["Data"] = App.End;
                    Table.Add("Objetivo", App.Description);
                    break;
            }
            return Table;
        }

        /// <summary>
        /// Gets called when a particular appointment is going to be updated.
        /// </summary>
        protected void RadScheduler_AppointmentUpdate(object sender, Telerik.Web.UI.AppointmentUpdateEventArgs e) {
            // The provider gets the modified appointment as the new data. It gets e.Appointment,
            // the appointment as it was before the change, as the source of the old values. The
            // scheduler is then reloaded with all stored items.
            GetSchedulerProvider(sender as Telerik.Web.UI.RadScheduler).UpdateItem(this, (sender as Telerik.Web.UI.RadScheduler).ID, e.ModifiedAppointment, getOldAppointment((sender as Telerik.Web.UI.RadScheduler), e.Appointment));
            (sender as Telerik.Web.UI.RadScheduler).DataSource = GetSchedulerProvider(sender as Telerik.Web.UI.RadScheduler).DataProvider.SelectAllItems();
        }
        /// <summary>
        ///  Gets called when a particular appointment will be deleted.
        /// </summary>
        protected void RadScheduler_AppointmentDelete(object sender, Telerik.Web.UI.AppointmentDeleteEventArgs e) {
            // The same appointment supplies both the item to delete and its old values; the
            // scheduler is then reloaded.
            GetSchedulerProvider(sender as Telerik.Web.UI.RadScheduler).DeleteItem(this, (sender as Telerik.Web.UI.RadScheduler).ID, e.Appointment, getOldAppointment((sender as Telerik.Web.UI.RadScheduler), e.Appointment));
            (sender as Telerik.Web.UI.RadScheduler).DataSource = GetSchedulerProvider(sender as Telerik.Web.UI.RadScheduler).DataProvider.SelectAllItems();
        }
        /// <summary>
        /// Gets called when a new appointment will be inserted.
        /// </summary>
        protected void RadScheduler_AppointmentInsert(object sender, Telerik.Web.UI.AppointmentInsertEventArgs e) {
            // An insert has no old values, so only the new appointment is passed before the
            // reload.
            GetSchedulerProvider(sender as Telerik.Web.UI.RadScheduler).InsertItem(this, (sender as Telerik.Web.UI.RadScheduler).ID, e.Appointment);
            (sender as Telerik.Web.UI.RadScheduler).DataSource = GetSchedulerProvider(sender as Telerik.Web.UI.RadScheduler).DataProvider.SelectAllItems();
        }

        /// <summary>
        /// Public copies of the current item's fields, set by InitializeAlias and mirrored into
        /// AliasVariables; the initial values match the defaults that InitializeAlias uses on
        /// failure.
        /// </summary>
        public int idField = 0;
        public System.Nullable<System.DateTime> DataField = null;
        public string HorarioField = "";
        public string EventoField = "";
        public string LocalField = "";
        public int DistritoField = 0;
        public int MesField = 0;
        public int AnoField = 0;
        public string ObjetivoField = "";
        public string PublicoField = "";
        public int NumeroField = 0;
        public string FuncaoField = "";
    }
}
