/*
 * Builds and renders one entry form for ZNTODOTM rows together with a paged list panel, using the
 * Ixlelin framework UI components. OnInit must run first: it reads event and view values from
 * _STATUS_DATA, creates the StreamContext that every helper shares, configures the fixed fields,
 * the custom CDF fields, the quick lookup and the cells panel, and hands them all to oWindow.
 * setValue copies control text into the UID02173AE entity and getValue copies the entity back into
 * the controls, so a caller moves data between them around its own load or save. Render then
 * builds toolbars from the entity's DATA_STATUS_CODE, applies any lookup filter to the cells panel
 * and writes the whole window.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using Ixlelin.Framework;
using Dot.StreamObject;
using Ixlelin.Framework.Business;
using Ixlelin.Framework.UI;
using Ixlelin.Framework.Util;
namespace Ixlelin.UserPanel
{
	/// <summary>
	/// Every control exists from construction as a field initialiser, so OnInit only sets
	/// properties on them. Render depends on Trans, oXForm and the replaced objWebPanels, which are
	/// only set by OnInit.
	/// </summary>
	public class UID02173AV
	{
		/// <summary>
		/// Passed as the source tag to every ZZTrace call in this class.
		/// </summary>
		private const string ZFILE_NAME = "UID02173AV";
		/// <summary>
		/// Given to the cells panel as ZZMUKI_EDITION in OnInit.
		/// </summary>
		const string IXLELIN_EDITION = "MIN";
		/// <summary>
		/// Null until OnInit creates it and adds it to oWindow.
		/// </summary>
		private Ixlelin.Framework.UI.XForm oXForm;
		/// <summary>
		/// Render hands this same list to oWindow, so entries a caller adds before Render reach the
		/// window.
		/// </summary>
		public List<LogisticException> Exceptions = new List<LogisticException>();
		/// <summary>
		/// Created in OnInit from DbName and then given to _Convert, _DocsPermission, dbTab,
		/// oWindow, the lookup, the option and CDF helpers and the toolbars, so they all work
		/// through one context.
		/// </summary>
		private Dot.StreamObject.StreamContext Trans;
		/// <summary>
		/// OnInit replaces this initial instance with dbTab.Panels; the ZZPanels setter can also
		/// replace it.
		/// </summary>
		private Ixlelin.Framework.UI.WebPanels objWebPanels = new Ixlelin.Framework.UI.WebPanels();
		private Ixlelin.Framework.Business.XEventArgs objXEventArgs = new Ixlelin.Framework.Business.XEventArgs();
		private Ixlelin.Framework.ZZDocsPermission _DocsPermission = new Ixlelin.Framework.ZZDocsPermission();
		/// <summary>
		/// Key-value status store: OnInit reads event, view and language entries from it, and
		/// Render writes the view codes back into it.
		/// </summary>
		private Ixlelin.Framework.UI.XStatus _STATUS_DATA = new Ixlelin.Framework.UI.XStatus();
		/// <summary>
		/// Holds the quick-search text; Render filters the cells panel only when this and
		/// _WebOption both have text.
		/// </summary>
		private Ixlelin.Framework.UI.WebLookup _WebLookup = new Ixlelin.Framework.UI.WebLookup();
		/// <summary>
		/// Holds the chosen search column key; OnInit fills its entries and Render reads its Text
		/// to pick the filter.
		/// </summary>
		private Ixlelin.Framework.UI.WebOption _WebOption = new Ixlelin.Framework.UI.WebOption();
		private string _ATVT_CODE = "";
		private Ixlelin.Framework.UI.Window oWindow = new Ixlelin.Framework.UI.Window();
        private string UID_CODE = "UID02173A";
		private string _DbName = "";
		/// <summary>
		/// Exposed only through DATA_STATUS_CODE; the toolbars in Render take their status from the
		/// entity instead.
		/// </summary>
		private string _DATA_STATUS_CODE = "NONE";
		private Ixlelin.Framework.UI.WebBTNS objWebBTNS = new Ixlelin.Framework.UI.WebBTNS();
		private Ixlelin.Framework.UI.WebCellsPanel _WebCellsPanel = new WebCellsPanel();
		/// <summary>
		/// Security and audit captions from here to USTAGE_CODE are added to the form only when the
		/// SECURITY_CODE permission check in OnInit passes.
		/// </summary>
		private Ixlelin.Framework.UI.WebCaption objZNTODOTM_USECURITY_CODE1 = new Ixlelin.Framework.UI.WebCaption();
		private Ixlelin.Framework.UI.WebCaption objZNTODOTM_USECURITY_CODE2 = new Ixlelin.Framework.UI.WebCaption();
		private Ixlelin.Framework.UI.WebCaption objZNTODOTM_USECURITY_CODE3 = new Ixlelin.Framework.UI.WebCaption();
		private Ixlelin.Framework.UI.WebCaption objZNTODOTM_USECURITY_CODE4 = new Ixlelin.Framework.UI.WebCaption();
		private Ixlelin.Framework.UI.WebCaption objZNTODOTM_USECURITY_CODE5 = new Ixlelin.Framework.UI.WebCaption();
		private Ixlelin.Framework.UI.WebCaption objZNTODOTM_USECURITY_CODE6 = new Ixlelin.Framework.UI.WebCaption();
		private Ixlelin.Framework.UI.WebCaption objZNTODOTM_UZADD_DATE = new Ixlelin.Framework.UI.WebCaption();
		private Ixlelin.Framework.UI.WebCaption objZNTODOTM_UZADD_USER = new Ixlelin.Framework.UI.WebCaption();
		private Ixlelin.Framework.UI.WebCaption objZNTODOTM_UZCHG_DATE = new Ixlelin.Framework.UI.WebCaption();
		private Ixlelin.Framework.UI.WebCaption objZNTODOTM_UZCHG_USER = new Ixlelin.Framework.UI.WebCaption();
		private Ixlelin.Framework.UI.WebCaption objZNTODOTM_USECURITY_RIGHT = new Ixlelin.Framework.UI.WebCaption();
		private Ixlelin.Framework.UI.WebCaption objZNTODOTM_USTAGE_CODE = new Ixlelin.Framework.UI.WebCaption();
		/// <summary>
		/// Collects every custom-field component built from ZZCDF rows in OnInit, in the same order
		/// they are added to the form.
		/// </summary>
		private List<Ixlelin.Framework.Business.AComponent> _ZZCDFElect = new List<Ixlelin.Framework.Business.AComponent>();
		private string _LOGON_LANG = "";
		/// <summary>
		/// Hidden box added to the form with STATUS_CODE HIDDEN and Index 102002.
		/// </summary>
		private Ixlelin.Framework.UI.WebHideBox objDATA_VFS_UXDIR_CODE = new Ixlelin.Framework.UI.WebHideBox();
		private Ixlelin.Framework.UI.WebCaption objZNTODOTM_XUID_CODE = new Ixlelin.Framework.UI.WebCaption();
		private string _ZZLiveBlock = "";
		private string _ZZEventOpts = "";
		private string _ZZVIEW_STATUS_CODE = "";
		private string _ZZVIEW_STAGEU_CODE = "";
		private string _ZZEventStatus = "";
		private string _ZZEventStage = "";
		private string _ZZEventArgs = "";
		private string _ZZLOGON_ID = "";
		private Ixlelin.Framework.Util.XConvert _Convert = new Ixlelin.Framework.Util.XConvert();
		private Ixlelin.Framework.ZZCaptions _Captions = new Ixlelin.Framework.ZZCaptions();
		/// <summary>
		/// The record shared by setValue, getValue and Render; the Entity property can swap it.
		/// </summary>
		private UID02173AE _UID02173AEntity = new UID02173AE();
		/// <summary>
		/// Editable controls of the form; OnInit sets their layout and setValue/getValue map each
		/// one to an entity member of the same suffix.
		/// </summary>
		private WebTextBox objZNTODOTM_TODO_NAME01 = new WebTextBox() ;
		private WebTextBox objZNTODOTM_TODO_CODE = new WebTextBox() ;
		private WebOption objZNTODOTM_PRIT_CODE = new WebOption() ;
		private WebOption objZNTODOTM_TODO_STATUS = new WebOption() ;
		private WebTextBox objZNTODOTM_LOGON_ID = new WebTextBox() ;
		private WebBrowser objZNTODOTM_LOGON_IDBrw = new WebBrowser() ;
		private WebTextBox objVARIABLE_USER_NAME01 = new WebTextBox() ;
		private WebDateBox objZNTODOTM_TRGT_START = new WebDateBox() ;
		private WebDateBox objZNTODOTM_TRGT_FINAL = new WebDateBox() ;
		private WebDateBox objZNTODOTM_START_DATE = new WebDateBox() ;
		private WebDateBox objZNTODOTM_FINAL_DATE = new WebDateBox() ;
		private WebTextBox objZNTODOTM_TODO_CLASS = new WebTextBox() ;
		private WebTextBox objZNTODOTM_TODO_TAG = new WebTextBox() ;
		private WebMemoBox objZNTODOTM_TODO_RMKS = new WebMemoBox() ;
		public UID02173AV()
		{
		}
		/// <summary>
		/// Copies every editable control into the entity, turning the four date boxes into DateTime
		/// values through _Convert and the rest into strings.
		/// </summary>
		public void setValue()
		{
			_UID02173AEntity.TODO_NAME01 = _Convert.ToString(this.objZNTODOTM_TODO_NAME01.Text) ;
			_UID02173AEntity.TODO_CODE = _Convert.ToString(this.objZNTODOTM_TODO_CODE.Text) ;
			if(_STATUS_DATA["IsPostBack"] == "")
			{
				if(ZZGeneral.XRequest("lnk_ZNTODOTM_TODO_CODE") != "")
				{
					_UID02173AEntity.TODO_CODE = ZZGeneral.XRequest("lnk_ZNTODOTM_TODO_CODE") ;
				}
			}
			_UID02173AEntity.PRIT_CODE = _Convert.ToString(this.objZNTODOTM_PRIT_CODE.Text) ;
			_UID02173AEntity.TODO_STATUS = _Convert.ToString(this.objZNTODOTM_TODO_STATUS.Text) ;
			_UID02173AEntity.LOGON_ID = _Convert.ToString(this.objZNTODOTM_LOGON_ID.Text) ;
			_UID02173AEntity.USER_NAME01 = _Convert.ToString(this.objVARIABLE_USER_NAME01.Text) ;
			// Dates go through _Convert.ToDateTime; how blank or unparsable text converts is
			// decided by XConvert.
			_UID02173AEntity.TRGT_START = _Convert.ToDateTime(this.objZNTODOTM_TRGT_START.Text) ;
			_UID02173AEntity.TRGT_FINAL = _Convert.ToDateTime(this.objZNTODOTM_TRGT_FINAL.Text) ;
			_UID02173AEntity.START_DATE = _Convert.ToDateTime(this.objZNTODOTM_START_DATE.Text) ;
			_UID02173AEntity.FINAL_DATE = _Convert.ToDateTime(this.objZNTODOTM_FINAL_DATE.Text) ;
			_UID02173AEntity.TODO_CLASS = _Convert.ToString(this.objZNTODOTM_TODO_CLASS.Text) ;
			_UID02173AEntity.TODO_TAG = _Convert.ToString(this.objZNTODOTM_TODO_TAG.Text) ;
			_UID02173AEntity.TODO_RMKS = _Convert.ToString(this.objZNTODOTM_TODO_RMKS.Text) ;
		}
		public void getValue()
		{
			this.objWebPanels["UID02173A","XTODO_CODE"] = _Convert.ToString(_UID02173AEntity.TODO_CODE) ;
			this.objZNTODOTM_TODO_NAME01.Text = _Convert.ToString(_UID02173AEntity.TODO_NAME01) ;
			this.objZNTODOTM_TODO_CODE.Text = _Convert.ToString(_UID02173AEntity.TODO_CODE) ;
			this.objZNTODOTM_PRIT_CODE.Text = _Convert.ToString(_UID02173AEntity.PRIT_CODE) ;
			this.objZNTODOTM_TODO_STATUS.Text = _Convert.ToString(_UID02173AEntity.TODO_STATUS) ;
			this.objZNTODOTM_LOGON_ID.Text = _Convert.ToString(_UID02173AEntity.LOGON_ID) ;
			this.objVARIABLE_USER_NAME01.Text = _Convert.ToString(_UID02173AEntity.USER_NAME01) ;
			// DateTime members are turned back into text by _Convert.ToString, so the date box
			// format follows XConvert.
			this.objZNTODOTM_TRGT_START.Text = _Convert.ToString(_UID02173AEntity.TRGT_START) ;
			this.objZNTODOTM_TRGT_FINAL.Text = _Convert.ToString(_UID02173AEntity.TRGT_FINAL) ;
			this.objZNTODOTM_START_DATE.Text = _Convert.ToString(_UID02173AEntity.START_DATE) ;
			this.objZNTODOTM_FINAL_DATE.Text = _Convert.ToString(_UID02173AEntity.FINAL_DATE) ;
			this.objZNTODOTM_TODO_CLASS.Text = _Convert.ToString(_UID02173AEntity.TODO_CLASS) ;
			this.objZNTODOTM_TODO_TAG.Text = _Convert.ToString(_UID02173AEntity.TODO_TAG) ;
			this.objZNTODOTM_TODO_RMKS.Text = _Convert.ToString(_UID02173AEntity.TODO_RMKS) ;

			// These captions are filled whether or not OnInit added them to the form; they only
			// show when the SECURITY_CODE permission check passed.
			this.objZNTODOTM_USECURITY_CODE1.Text = _UID02173AEntity.USECURITY_CODE1 ;
			this.objZNTODOTM_USECURITY_CODE2.Text = _UID02173AEntity.USECURITY_CODE2 ;
			this.objZNTODOTM_USECURITY_CODE3.Text = _UID02173AEntity.USECURITY_CODE3 ;
			this.objZNTODOTM_USECURITY_CODE4.Text = _UID02173AEntity.USECURITY_CODE4 ;
			this.objZNTODOTM_USECURITY_CODE5.Text = _UID02173AEntity.USECURITY_CODE5 ;
			this.objZNTODOTM_USECURITY_CODE6.Text = _UID02173AEntity.USECURITY_CODE6 ;
			this.objZNTODOTM_USECURITY_RIGHT.Text = _UID02173AEntity.USECURITY_RIGHT.ToString() ;
			this.objZNTODOTM_UZADD_DATE.Text = _UID02173AEntity.UZADD_DATE ;
			this.objZNTODOTM_UZADD_USER.Text = _UID02173AEntity.UZADD_USER ;
			this.objZNTODOTM_UZCHG_DATE.Text = _UID02173AEntity.UZCHG_DATE ;
			this.objZNTODOTM_UZCHG_USER.Text = _UID02173AEntity.UZCHG_USER ;
		}
		/// <summary>
		/// Must run before setValue, getValue or Render; it creates Trans, builds the panels,
		/// fields, lookup and cells panel, and finishes by initialising oWindow once everything has
		/// been added to it.
		/// </summary>
		public void OnInit(HttpContext objHttpContext)
		{
			UID_CODE = "UID02173A";
			// DbName has to be set before the StreamContext below is created from it.
			this.DbName = ZZGeneral.DbName();
			this._STATUS_DATA.OnInit(objHttpContext);
			// Records this screen's UID and SQL code in the status store; the cells panel uses the
			// same QID02173A code.
			_STATUS_DATA["ZZXUID_CODE"] = UID_CODE;
            _STATUS_DATA["ZZUSQL_CODE"] = "QID02173A";
			// Copies the event and view values of the current request into this instance's
			// properties, which Render later uses.
			this.ZZEventOpts = _STATUS_DATA["ZZEventOpts"];
			this.ZZLiveBlock = _STATUS_DATA["ZZLiveBlock"];
			this.LOGON_LANG = _STATUS_DATA["LOGON_LANG"];
			this.ZZEventStatus = _STATUS_DATA["ZZEventStatus"];
			this.ZZEventStage = _STATUS_DATA["ZZEventStage"];
			this.ZZEventArgs = _STATUS_DATA["ZZEventArgs"];
			this.ZZVIEW_STATUS_CODE = _STATUS_DATA["ZZVIEW_STATUS_CODE"];
			this.ZZVIEW_STAGEU_CODE = _STATUS_DATA["ZZVIEW_STAGEU_CODE"];

			// Every component that is given Trans below must be assigned after this line, because
			// Trans is null until here.
			this.Trans = new StreamContext(DbName);
			ZZTrace.Debug(ZFILE_NAME, "...123456...---" + ZZLiveBlock) ;
			
			// The login id and, when missing, the language come from the XLiveManagement entry
			// keyed by ZZLiveBlock.
			XLiveManagement objXLiveManagement = XLiveManagement.getInstance();
			objXLiveManagement.DbName = DbName;
			this.ZZLOGON_ID = objXLiveManagement[ZZLiveBlock].getValue("LOGON_ID");

			// Falls back to the live-block language only when the status store gave none.
			if(LOGON_LANG == "")
			{
				LOGON_LANG = objXLiveManagement[ZZLiveBlock].getValue("LOGON_LANG");
			}
			// _Convert needs the live block and Trans before the captions and fields are
			// converted.
			_Convert.ZZLiveBlock = this.ZZLiveBlock;
			_Convert.Trans = this.Trans;
			_Captions = new ZZCaptions(); 
			_Captions.DbName = DbName ;
			_DocsPermission.Trans = Trans;
			

			// dbTab builds the panel set for this UID; objWebPanels is replaced by it and then
			// added to the window.
			dbTab objdbTab = new dbTab();
			objdbTab.UID_CODE = UID_CODE;
			objdbTab.Trans = Trans;
			objdbTab.Create();
			objWebPanels = objdbTab.Panels;
			oWindow.AddPanels(objWebPanels);
			oWindow.Trans = Trans;
			oWindow.ZZLiveBlock = ZZLiveBlock;
			oWindow.LOGON_LANG = LOGON_LANG;
//---------------------------------------------------------
			ZZSetting objZZSetting = new ZZSetting();
			objZZSetting.Trans = Trans;

			// Loads captions before the first Caption lookup that follows.
			_Captions.LoadCaption();
			// Quick-field option box: it starts in VIEW status and gets the any-column entry first
			// when the setting is on.
			this._WebOption.Name = "Txt_Quick_Field";
			this._WebOption.STATUS_CODE = "VIEW";
			this._WebOption.VIEW_STATUS_CODE = "VIEW";
			bool ZZLOOKUP_ANY_COLUMN = objZZSetting.getBoolean("ZZLOOKUP_ANY_COLUMN","YES");
			// When the flag is true, the option box's STATUS_CODE and VIEW_STAGEU_CODE become
			// HIDDEN after the any-column entry is added.
			if(ZZLOOKUP_ANY_COLUMN)
			{
				this._WebOption.Add("ZZLOOKUP_ANY_COLUMN",_Captions.Caption(UID_CODE,"lbl_ZZLOOKUP_ANY_COLUMN"));
				this._WebOption.STATUS_CODE = "HIDDEN";
				this._WebOption.VIEW_STAGEU_CODE = "HIDDEN";
			}
			// Entry keys are table.column names; Render's any-column list repeats these same eight
			// keys, so both places must change together.
			_WebOption.Add("ZNTODOTM.TODO_NAME01",_Captions.Caption(UID_CODE,"lbl_TODO_NAME01"));
			_WebOption.Add("ZNTODOTM.TODO_CODE",_Captions.Caption(UID_CODE,"lbl_TODO_CODE"));
			_WebOption.Add("ZNTODOTM.PRIT_CODE",_Captions.Caption(UID_CODE,"lbl_PRIT_CODE"));
			_WebOption.Add("ZNTODOTM.TODO_STATUS",_Captions.Caption(UID_CODE,"lbl_TODO_STATUS"));
			_WebOption.Add("ZNTODOTM.LOGON_ID",_Captions.Caption(UID_CODE,"lbl_LOGON_ID"));
			_WebOption.Add("ZNTODOTM.TODO_CLASS",_Captions.Caption(UID_CODE,"lbl_TODO_CLASS"));
			_WebOption.Add("ZNTODOTM.TODO_TAG",_Captions.Caption(UID_CODE,"lbl_TODO_TAG"));
			_WebOption.Add("ZNTODOTM.TODO_RMKS",_Captions.Caption(UID_CODE,"lbl_TODO_RMKS"));
			// The lookup reads rows through QDD02173A and uses _WebOption as its column chooser.
			this._WebLookup.UGET_CODE = "QDD02173A";
			this._WebLookup.Trans = this.Trans;
			this._WebLookup.DbName = this.DbName;
			this._WebLookup.XWebOption = _WebOption;
			oWindow.AddLookUp(_WebLookup);
//---------------------------------------------------------

			XOption objXOption = new XOption();
			objXOption.UID_CODE = UID_CODE;
			objXOption.Trans = Trans;
			
			// Dependencies are processed only after all fields are on the form, near the end of
			// OnInit.
			XDepend objXDepend = new XDepend();
			objXDepend.UID_CODE = UID_CODE;
			objXDepend.Trans = Trans;
			
			// Custom field rows are processed after the fixed fields, in the CDF loop below.
			ZZCDF objZZCDF = new ZZCDF();
			objZZCDF.UID_CODE = UID_CODE;
			objZZCDF.Trans = Trans;
			
			
			oXForm = new XForm();
			oXForm.UID_CODE = UID_CODE;
			oXForm.DbName = DbName;	
			
//----------------------------------------------------
			this.objZNTODOTM_TODO_NAME01.Name = "Txt_ZNTODOTM_TODO_NAME01" ;
			this.objZNTODOTM_TODO_NAME01.OnBlurEvents = "" ;
			this.objZNTODOTM_TODO_NAME01.Length = 40 ;
			this.objZNTODOTM_TODO_NAME01.Height = 0 ;
			this.objZNTODOTM_TODO_NAME01.Decimal_Point = 0 ;
			this.objZNTODOTM_TODO_NAME01.STATUS_CODE = "ADDNEW,UPDATE" ;
			this.objZNTODOTM_TODO_NAME01.Compulsory = true ;
			this.objZNTODOTM_TODO_NAME01.Caption = _Captions.Caption(UID_CODE,"lbl_TODO_NAME01");
			this.objZNTODOTM_TODO_NAME01.COLSPAN = 4 ;
			this.objZNTODOTM_TODO_NAME01.ROWSPAN = 1 ;
			this.objZNTODOTM_TODO_NAME01.Index = 102000 ;
			this.objZNTODOTM_TODO_NAME01.NEW_LINE = true ;
			this.objZNTODOTM_TODO_NAME01.NEW_CELL = true ;
			this.objZNTODOTM_TODO_NAME01.LINE_REVEAL = false ;
			oXForm.AddObject(this.objZNTODOTM_TODO_NAME01) ; 
//----------------------------------------------------
			this.objZNTODOTM_TODO_CODE.Name = "Txt_ZNTODOTM_TODO_CODE" ;
			this.objZNTODOTM_TODO_CODE.OnBlurEvents = "" ;
			this.objZNTODOTM_TODO_CODE.Length = 12 ;
			this.objZNTODOTM_TODO_CODE.Height = 0 ;
			this.objZNTODOTM_TODO_CODE.Decimal_Point = 0 ;
			this.objZNTODOTM_TODO_CODE.STATUS_CODE = "HIDDEN" ;
			this.objZNTODOTM_TODO_CODE.Compulsory = false ;
			this.objZNTODOTM_TODO_CODE.Caption = _Captions.Caption(UID_CODE,"lbl_TODO_CODE");
			this.objZNTODOTM_TODO_CODE.COLSPAN = 1 ;
			this.objZNTODOTM_TODO_CODE.ROWSPAN = 1 ;
			this.objZNTODOTM_TODO_CODE.Index = 103000 ;
			this.objZNTODOTM_TODO_CODE.NEW_LINE = true ;
			this.objZNTODOTM_TODO_CODE.NEW_CELL = true ;
			this.objZNTODOTM_TODO_CODE.LINE_REVEAL = false ;
			oXForm.AddObject(this.objZNTODOTM_TODO_CODE) ; 
//----------------------------------------------------
			this.objZNTODOTM_PRIT_CODE.Name = "Txt_ZNTODOTM_PRIT_CODE" ;
			this.objZNTODOTM_PRIT_CODE.OnBlurEvents = "" ;
			this.objZNTODOTM_PRIT_CODE.Length = 5 ;
			this.objZNTODOTM_PRIT_CODE.Height = 0 ;
			this.objZNTODOTM_PRIT_CODE.Decimal_Point = 0 ;
			this.objZNTODOTM_PRIT_CODE.STATUS_CODE = "ADDNEW,UPDATE" ;
			this.objZNTODOTM_PRIT_CODE.Compulsory = false ;
			this.objZNTODOTM_PRIT_CODE.Caption = _Captions.Caption(UID_CODE,"lbl_PRIT_CODE");
			this.objZNTODOTM_PRIT_CODE.COLSPAN = 1 ;
			this.objZNTODOTM_PRIT_CODE.ROWSPAN = 1 ;
			this.objZNTODOTM_PRIT_CODE.Index = 107000 ;
			this.objZNTODOTM_PRIT_CODE.NEW_LINE = true ;
			this.objZNTODOTM_PRIT_CODE.NEW_CELL = true ;
			this.objZNTODOTM_PRIT_CODE.LINE_REVEAL = false ;
			oXForm.AddObject(this.objZNTODOTM_PRIT_CODE) ; 
			// Loads the OPT_PRIT_CODE option list into the priority box.
			objXOption.OPT_CODE = "OPT_PRIT_CODE" ;
			objXOption.Process() ;
			objZNTODOTM_PRIT_CODE.Option = objXOption.Option ;
//----------------------------------------------------
			this.objZNTODOTM_TODO_STATUS.Name = "Txt_ZNTODOTM_TODO_STATUS" ;
			this.objZNTODOTM_TODO_STATUS.OnBlurEvents = "" ;
			this.objZNTODOTM_TODO_STATUS.Length = 8 ;
			this.objZNTODOTM_TODO_STATUS.Height = 0 ;
			this.objZNTODOTM_TODO_STATUS.Decimal_Point = 0 ;
			this.objZNTODOTM_TODO_STATUS.STATUS_CODE = "ADDNEW,UPDATE" ;
			this.objZNTODOTM_TODO_STATUS.Compulsory = false ;
			this.objZNTODOTM_TODO_STATUS.Caption = _Captions.Caption(UID_CODE,"lbl_TODO_STATUS");
			this.objZNTODOTM_TODO_STATUS.COLSPAN = 1 ;
			this.objZNTODOTM_TODO_STATUS.ROWSPAN = 1 ;
			this.objZNTODOTM_TODO_STATUS.Index = 108000 ;
			this.objZNTODOTM_TODO_STATUS.NEW_LINE = false ;
			this.objZNTODOTM_TODO_STATUS.NEW_CELL = true ;
			this.objZNTODOTM_TODO_STATUS.LINE_REVEAL = false ;
			oXForm.AddObject(this.objZNTODOTM_TODO_STATUS) ; 
			// Same shared XOption, now loading OPT_TODO_STATUS for the status box.
			objXOption.OPT_CODE = "OPT_TODO_STATUS" ;
			objXOption.Process() ;
			objZNTODOTM_TODO_STATUS.Option = objXOption.Option ;
//----------------------------------------------------
			this.objZNTODOTM_LOGON_ID.Name = "Txt_ZNTODOTM_LOGON_ID" ;
			this.objZNTODOTM_LOGON_ID.OnBlurEvents = "" ;
			this.objZNTODOTM_LOGON_ID.Length = 8 ;
			this.objZNTODOTM_LOGON_ID.Height = 0 ;
			this.objZNTODOTM_LOGON_ID.Decimal_Point = 0 ;
			this.objZNTODOTM_LOGON_ID.STATUS_CODE = "ADDNEW,UPDATE" ;
			this.objZNTODOTM_LOGON_ID.Compulsory = true ;
			this.objZNTODOTM_LOGON_ID.Caption = _Captions.Caption(UID_CODE,"lbl_LOGON_ID");
			this.objZNTODOTM_LOGON_ID.COLSPAN = 1 ;
			this.objZNTODOTM_LOGON_ID.ROWSPAN = 1 ;
			this.objZNTODOTM_LOGON_ID.Index = 109000 ;
			this.objZNTODOTM_LOGON_ID.NEW_LINE = true ;
			this.objZNTODOTM_LOGON_ID.NEW_CELL = true ;
			this.objZNTODOTM_LOGON_ID.LINE_REVEAL = false ;
			oXForm.AddObject(this.objZNTODOTM_LOGON_ID) ; 
			// Attaches a browser that picks values from ZNUSERTM.LOGON_ID.
			objZNTODOTM_LOGON_ID.Browser = objZNTODOTM_LOGON_IDBrw;
			objZNTODOTM_LOGON_IDBrw.UGET_CODE = "LOGON_ID";
			objZNTODOTM_LOGON_IDBrw.Data_Viewer = "";
			objZNTODOTM_LOGON_IDBrw.ACTIVE_FIELD = "ZNUSERTM.LOGON_ID";
			this.objZNTODOTM_LOGON_ID.OnBlurEvents = "RefreshData('LOGON_ID','XREF','Txt_ZNTODOTM_LOGON_ID');";
			this.objZNTODOTM_LOGON_ID.OnBlurEvents = "RefreshData('BXD20171A','VIEW','Txt_ZNTODOTM_LOGON_ID');";
			this.objZNTODOTM_LOGON_ID.UGET_CODE = "LOGON_ID";
//----------------------------------------------------
			this.objVARIABLE_USER_NAME01.Name = "Txt_VARIABLE_USER_NAME01" ;
			this.objVARIABLE_USER_NAME01.OnBlurEvents = "" ;
			this.objVARIABLE_USER_NAME01.Length = 30 ;
			this.objVARIABLE_USER_NAME01.Height = 0 ;
			this.objVARIABLE_USER_NAME01.Decimal_Point = 0 ;
			this.objVARIABLE_USER_NAME01.STATUS_CODE = "" ;
			this.objVARIABLE_USER_NAME01.Compulsory = false ;
			this.objVARIABLE_USER_NAME01.Caption = _Captions.Caption(UID_CODE,"lbl_USER_NAME01");
			this.objVARIABLE_USER_NAME01.COLSPAN = 1 ;
			this.objVARIABLE_USER_NAME01.ROWSPAN = 1 ;
			this.objVARIABLE_USER_NAME01.Index = 110000 ;
			this.objVARIABLE_USER_NAME01.NEW_LINE = false ;
			this.objVARIABLE_USER_NAME01.NEW_CELL = true ;
			this.objVARIABLE_USER_NAME01.LINE_REVEAL = false ;
			oXForm.AddObject(this.objVARIABLE_USER_NAME01) ; 
//----------------------------------------------------
			this.objZNTODOTM_TRGT_START.Name = "Txt_ZNTODOTM_TRGT_START" ;
			this.objZNTODOTM_TRGT_START.OnBlurEvents = "" ;
			this.objZNTODOTM_TRGT_START.Length = 0 ;
			this.objZNTODOTM_TRGT_START.Height = 0 ;
			this.objZNTODOTM_TRGT_START.Decimal_Point = 0 ;
			this.objZNTODOTM_TRGT_START.STATUS_CODE = "ADDNEW,UPDATE" ;
			this.objZNTODOTM_TRGT_START.Compulsory = false ;
			this.objZNTODOTM_TRGT_START.Caption = _Captions.Caption(UID_CODE,"lbl_TRGT_START");
			this.objZNTODOTM_TRGT_START.COLSPAN = 1 ;
			this.objZNTODOTM_TRGT_START.ROWSPAN = 1 ;
			this.objZNTODOTM_TRGT_START.Index = 111000 ;
			this.objZNTODOTM_TRGT_START.NEW_LINE = true ;
			this.objZNTODOTM_TRGT_START.NEW_CELL = true ;
			this.objZNTODOTM_TRGT_START.LINE_REVEAL = false ;
			objZNTODOTM_TRGT_START.Title = _Captions.Caption("lbl_Date_Column_Title") ;
			oXForm.AddObject(this.objZNTODOTM_TRGT_START) ; 
//----------------------------------------------------
			this.objZNTODOTM_TRGT_FINAL.Name = "Txt_ZNTODOTM_TRGT_FINAL" ;
			this.objZNTODOTM_TRGT_FINAL.OnBlurEvents = "" ;
			this.objZNTODOTM_TRGT_FINAL.Length = 0 ;
			this.objZNTODOTM_TRGT_FINAL.Height = 0 ;
			this.objZNTODOTM_TRGT_FINAL.Decimal_Point = 0 ;
			this.objZNTODOTM_TRGT_FINAL.STATUS_CODE = "ADDNEW,UPDATE" ;
			this.objZNTODOTM_TRGT_FINAL.Compulsory = false ;
			this.objZNTODOTM_TRGT_FINAL.Caption = _Captions.Caption(UID_CODE,"lbl_TRGT_FINAL");
			this.objZNTODOTM_TRGT_FINAL.COLSPAN = 1 ;
			this.objZNTODOTM_TRGT_FINAL.ROWSPAN = 1 ;
			this.objZNTODOTM_TRGT_FINAL.Index = 112000 ;
			this.objZNTODOTM_TRGT_FINAL.NEW_LINE = false ;
			this.objZNTODOTM_TRGT_FINAL.NEW_CELL = true ;
			this.objZNTODOTM_TRGT_FINAL.LINE_REVEAL = false ;
			objZNTODOTM_TRGT_FINAL.Title = _Captions.Caption("lbl_Date_Column_Title") ;
			oXForm.AddObject(this.objZNTODOTM_TRGT_FINAL) ; 
//----------------------------------------------------
			this.objZNTODOTM_START_DATE.Name = "Txt_ZNTODOTM_START_DATE" ;
			this.objZNTODOTM_START_DATE.OnBlurEvents = "" ;
			this.objZNTODOTM_START_DATE.Length = 0 ;
			this.objZNTODOTM_START_DATE.Height = 0 ;
			this.objZNTODOTM_START_DATE.Decimal_Point = 0 ;
			this.objZNTODOTM_START_DATE.STATUS_CODE = "ADDNEW,UPDATE" ;
			this.objZNTODOTM_START_DATE.Compulsory = false ;
			this.objZNTODOTM_START_DATE.Caption = _Captions.Caption(UID_CODE,"lbl_START_DATE");
			this.objZNTODOTM_START_DATE.COLSPAN = 1 ;
			this.objZNTODOTM_START_DATE.ROWSPAN = 1 ;
			this.objZNTODOTM_START_DATE.Index = 113000 ;
			this.objZNTODOTM_START_DATE.NEW_LINE = true ;
			this.objZNTODOTM_START_DATE.NEW_CELL = true ;
			this.objZNTODOTM_START_DATE.LINE_REVEAL = false ;
			objZNTODOTM_START_DATE.Title = _Captions.Caption("lbl_Date_Column_Title") ;
			oXForm.AddObject(this.objZNTODOTM_START_DATE) ; 
//----------------------------------------------------
			this.objZNTODOTM_FINAL_DATE.Name = "Txt_ZNTODOTM_FINAL_DATE" ;
			this.objZNTODOTM_FINAL_DATE.OnBlurEvents = "" ;
			this.objZNTODOTM_FINAL_DATE.Length = 0 ;
			this.objZNTODOTM_FINAL_DATE.Height = 0 ;
			this.objZNTODOTM_FINAL_DATE.Decimal_Point = 0 ;
			this.objZNTODOTM_FINAL_DATE.STATUS_CODE = "ADDNEW,UPDATE" ;
			this.objZNTODOTM_FINAL_DATE.Compulsory = false ;
			this.objZNTODOTM_FINAL_DATE.Caption = _Captions.Caption(UID_CODE,"lbl_FINAL_DATE");
			this.objZNTODOTM_FINAL_DATE.COLSPAN = 1 ;
			this.objZNTODOTM_FINAL_DATE.ROWSPAN = 1 ;
			this.objZNTODOTM_FINAL_DATE.Index = 114000 ;
			this.objZNTODOTM_FINAL_DATE.NEW_LINE = false ;
			this.objZNTODOTM_FINAL_DATE.NEW_CELL = true ;
			this.objZNTODOTM_FINAL_DATE.LINE_REVEAL = false ;
			objZNTODOTM_FINAL_DATE.Title = _Captions.Caption("lbl_Date_Column_Title") ;
			oXForm.AddObject(this.objZNTODOTM_FINAL_DATE) ; 
//----------------------------------------------------
			this.objZNTODOTM_TODO_CLASS.Name = "Txt_ZNTODOTM_TODO_CLASS" ;
			this.objZNTODOTM_TODO_CLASS.OnBlurEvents = "" ;
			this.objZNTODOTM_TODO_CLASS.Length = 8 ;
			this.objZNTODOTM_TODO_CLASS.Height = 0 ;
			this.objZNTODOTM_TODO_CLASS.Decimal_Point = 0 ;
			this.objZNTODOTM_TODO_CLASS.STATUS_CODE = "ADDNEW,UPDATE" ;
			this.objZNTODOTM_TODO_CLASS.Compulsory = false ;
			this.objZNTODOTM_TODO_CLASS.Caption = _Captions.Caption(UID_CODE,"lbl_TODO_CLASS");
			this.objZNTODOTM_TODO_CLASS.COLSPAN = 1 ;
			this.objZNTODOTM_TODO_CLASS.ROWSPAN = 1 ;
			this.objZNTODOTM_TODO_CLASS.Index = 115000 ;
			this.objZNTODOTM_TODO_CLASS.NEW_LINE = true ;
			this.objZNTODOTM_TODO_CLASS.NEW_CELL = true ;
			this.objZNTODOTM_TODO_CLASS.LINE_REVEAL = false ;
			oXForm.AddObject(this.objZNTODOTM_TODO_CLASS) ; 
//----------------------------------------------------
			this.objZNTODOTM_TODO_TAG.Name = "Txt_ZNTODOTM_TODO_TAG" ;
			this.objZNTODOTM_TODO_TAG.OnBlurEvents = "" ;
			this.objZNTODOTM_TODO_TAG.Length = 8 ;
			this.objZNTODOTM_TODO_TAG.Height = 0 ;
			this.objZNTODOTM_TODO_TAG.Decimal_Point = 0 ;
			this.objZNTODOTM_TODO_TAG.STATUS_CODE = "ADDNEW,UPDATE" ;
			this.objZNTODOTM_TODO_TAG.Compulsory = false ;
			this.objZNTODOTM_TODO_TAG.Caption = _Captions.Caption(UID_CODE,"lbl_TODO_TAG");
			this.objZNTODOTM_TODO_TAG.COLSPAN = 1 ;
			this.objZNTODOTM_TODO_TAG.ROWSPAN = 1 ;
			this.objZNTODOTM_TODO_TAG.Index = 116000 ;
			this.objZNTODOTM_TODO_TAG.NEW_LINE = false ;
			this.objZNTODOTM_TODO_TAG.NEW_CELL = true ;
			this.objZNTODOTM_TODO_TAG.LINE_REVEAL = false ;
			oXForm.AddObject(this.objZNTODOTM_TODO_TAG) ; 
//----------------------------------------------------
			this.objZNTODOTM_TODO_RMKS.Name = "Txt_ZNTODOTM_TODO_RMKS" ;
			this.objZNTODOTM_TODO_RMKS.OnBlurEvents = "" ;
			this.objZNTODOTM_TODO_RMKS.Length = 80 ;
			this.objZNTODOTM_TODO_RMKS.Height = 10 ;
			this.objZNTODOTM_TODO_RMKS.Decimal_Point = 0 ;
			this.objZNTODOTM_TODO_RMKS.STATUS_CODE = "ADDNEW,UPDATE" ;
			this.objZNTODOTM_TODO_RMKS.Compulsory = false ;
			this.objZNTODOTM_TODO_RMKS.Caption = _Captions.Caption(UID_CODE,"lbl_TODO_RMKS");
			this.objZNTODOTM_TODO_RMKS.COLSPAN = 4 ;
			this.objZNTODOTM_TODO_RMKS.ROWSPAN = 1 ;
			this.objZNTODOTM_TODO_RMKS.Index = 117000 ;
			this.objZNTODOTM_TODO_RMKS.NEW_LINE = true ;
			this.objZNTODOTM_TODO_RMKS.NEW_CELL = true ;
			this.objZNTODOTM_TODO_RMKS.LINE_REVEAL = false ;
			oXForm.AddObject(this.objZNTODOTM_TODO_RMKS) ; 
//----------------------------------------------------
			objZZCDF.Process();
			AComponent oAComponent;
			foreach (VContexts objVContexts in objZZCDF.ZZCDFS)
			{
				if(objVContexts.getValue("CDF_TP_CODE") == "D")
				{
					oAComponent = new WebDateBox();
				}
				else if(objVContexts.getValue("CDF_TP_CODE") == "L")
				{
					oAComponent = new WebCheckBox();
				}
				else if(objVContexts.getValue("CDF_TP_CODE") == "N")
				{
					oAComponent = new WebFloatBox();
				}
				else
				{
					oAComponent = new WebTextBox();
				}
				// e.g. a CDF_CODE of "X1" gives the name "Txt_CDF_X1".
				oAComponent.Name = "Txt_CDF_" + objVContexts.getValue("CDF_CODE");
				oAComponent.Length = objVContexts.getInteger("CDF_LENGTH");
				oAComponent.Height = 1;
				oAComponent.Decimal_Point = objVContexts.getInteger("DECIMAL_POINT");
				oAComponent.STATUS_CODE = objVContexts.getValue("STATUS_CODE");
				// Required only when the column is not nullable; a row with COLUMN_NULLABLE true
				// gives Compulsory false.
				oAComponent.Compulsory = !objVContexts.getBoolean("COLUMN_NULLABLE");
				// A non-empty LABEL_ID is looked up as a caption; otherwise the row's CDF_NAME01
				// text is used as is.
				if( objVContexts.getValue("LABEL_ID") != "")
				{
					oAComponent.Caption = _Captions.Caption(UID_CODE,objVContexts.getValue("LABEL_ID"));
				}
				else
				{
					oAComponent.Caption = objVContexts.getValue("CDF_NAME01");
				}
				oAComponent.COLSPAN = 1;
				oAComponent.ROWSPAN = 1;
				// Index comes from ORDINAL, so custom fields sort among the fixed fields by that
				// number, e.g. 110500 would fall between 110000 and 111000.
				oAComponent.Index = objVContexts.getInteger("ORDINAL");
				oAComponent.NEW_LINE = true;
				oAComponent.NEW_CELL = true;
				oAComponent.LINE_REVEAL = false;
				_ZZCDFElect.Add(oAComponent);
				
				oXForm.AddObject(oAComponent);
			}
//----------------------------------------------------
			if(_DocsPermission.AccessRight(UID_CODE,ZZLOGON_ID,"SECURITY_CODE"))
			{
				this.objZNTODOTM_USECURITY_CODE1.NEW_LINE = true ;
				this.objZNTODOTM_USECURITY_CODE1.Name = "Txt_ZNTODOTM_USECURITY_CODE1";
				this.objZNTODOTM_USECURITY_CODE1.Caption = _Captions.Caption(UID_CODE,"lbl_USECURITY_CODE1") ;
				oXForm.AuthObject(this.objZNTODOTM_USECURITY_CODE1) ; 
				this.objZNTODOTM_USECURITY_CODE2.Name = "Txt_ZNTODOTM_USECURITY_CODE2";
				this.objZNTODOTM_USECURITY_CODE2.Caption = _Captions.Caption(UID_CODE,"lbl_USECURITY_CODE2") ;
				oXForm.AuthObject(this.objZNTODOTM_USECURITY_CODE2) ; 
				this.objZNTODOTM_USECURITY_CODE3.NEW_LINE = true ;
				this.objZNTODOTM_USECURITY_CODE3.Name = "Txt_ZNTODOTM_USECURITY_CODE3";
				this.objZNTODOTM_USECURITY_CODE3.Caption = _Captions.Caption(UID_CODE,"lbl_USECURITY_CODE3") ;
				oXForm.AuthObject(this.objZNTODOTM_USECURITY_CODE3) ; 
				this.objZNTODOTM_USECURITY_CODE4.Name = "Txt_ZNTODOTM_USECURITY_CODE4";
				this.objZNTODOTM_USECURITY_CODE4.Caption = _Captions.Caption(UID_CODE,"lbl_USECURITY_CODE4") ;
				oXForm.AuthObject(this.objZNTODOTM_USECURITY_CODE4) ; 
				this.objZNTODOTM_USECURITY_CODE5.NEW_LINE = true ;
				this.objZNTODOTM_USECURITY_CODE5.Name = "Txt_ZNTODOTM_USECURITY_CODE5";
				this.objZNTODOTM_USECURITY_CODE5.Caption = _Captions.Caption(UID_CODE,"lbl_USECURITY_CODE5") ;
				oXForm.AuthObject(this.objZNTODOTM_USECURITY_CODE5) ; 
				this.objZNTODOTM_USECURITY_CODE6.Name = "Txt_ZNTODOTM_USECURITY_CODE6";
				this.objZNTODOTM_USECURITY_CODE6.Caption = _Captions.Caption(UID_CODE,"lbl_USECURITY_CODE6") ;
				oXForm.AuthObject(this.objZNTODOTM_USECURITY_CODE6) ; 
				this.objZNTODOTM_USECURITY_RIGHT.NEW_LINE = true ;
				this.objZNTODOTM_USECURITY_RIGHT.Name = "Txt_ZNTODOTM_USECURITY_RIGHT";
				this.objZNTODOTM_USECURITY_RIGHT.Caption = _Captions.Caption(UID_CODE,"lbl_USECURITY_RIGHT") ;
				oXForm.AuthObject(this.objZNTODOTM_USECURITY_RIGHT) ; 
				this.objZNTODOTM_USTAGE_CODE.NEW_LINE = false ;
				this.objZNTODOTM_USTAGE_CODE.Name = "Txt_ZNTODOTM_USTAGE_CODE";
				this.objZNTODOTM_USTAGE_CODE.Caption = _Captions.Caption(UID_CODE,"lbl_USTAGE_CODE") ;
				oXForm.AuthObject(this.objZNTODOTM_USTAGE_CODE) ; 
				this.objZNTODOTM_UZADD_DATE.NEW_LINE = true ;
				this.objZNTODOTM_UZADD_DATE.Name = "Txt_ZNTODOTM_UZADD_DATE";
				this.objZNTODOTM_UZADD_DATE.Caption = _Captions.Caption(UID_CODE,"lbl_UZADD_DATE") ;
				oXForm.AuthObject(this.objZNTODOTM_UZADD_DATE) ; 
				this.objZNTODOTM_UZADD_USER.Name = "Txt_ZNTODOTM_UZADD_USER";
				this.objZNTODOTM_UZADD_USER.Caption = _Captions.Caption(UID_CODE,"lbl_UZADD_USER") ;
				oXForm.AuthObject(this.objZNTODOTM_UZADD_USER) ; 
				this.objZNTODOTM_UZCHG_DATE.NEW_LINE = true ;
				this.objZNTODOTM_UZCHG_DATE.Name = "Txt_ZNTODOTM_UZCHG_DATE";
				this.objZNTODOTM_UZCHG_DATE.Caption = _Captions.Caption(UID_CODE,"lbl_UZCHG_DATE") ;
				oXForm.AuthObject(this.objZNTODOTM_UZCHG_DATE) ; 
				this.objZNTODOTM_UZCHG_USER.Name = "Txt_ZNTODOTM_UZCHG_USER";
				this.objZNTODOTM_UZCHG_USER.Caption = _Captions.Caption(UID_CODE,"lbl_UZCHG_USER") ;
				oXForm.AuthObject(this.objZNTODOTM_UZCHG_USER) ; 
			}
//----------------------------------------------------
			this.objDATA_VFS_UXDIR_CODE.Name = "Txt_DATA_VFS_UXDIR_CODE";
			this.objDATA_VFS_UXDIR_CODE.Caption = _Captions.Caption(UID_CODE,"lbl_UXDIR_CODE") ;
			this.objDATA_VFS_UXDIR_CODE.NEW_CELL = true ;
			this.objDATA_VFS_UXDIR_CODE.NEW_LINE = true ;
			this.objDATA_VFS_UXDIR_CODE.Index = 102002 ;
			this.objDATA_VFS_UXDIR_CODE.STATUS_CODE = "HIDDEN" ;
			oXForm.AddObject(this.objDATA_VFS_UXDIR_CODE);
			this.objZNTODOTM_XUID_CODE.NEW_LINE = true ;
			this.objZNTODOTM_XUID_CODE.Name = "Txt_ZNTODOTM_XUID_CODE";
			this.objZNTODOTM_XUID_CODE.Caption = _Captions.Caption(UID_CODE,"lbl_XUID_CODE") ;
			// The caption always shows this screen's UID text.
			this.objZNTODOTM_XUID_CODE.Text = "UID02173A" ;
			oXForm.AuthObject(this.objZNTODOTM_XUID_CODE) ; 
//--------------------------------------------
			_Captions.Caption(UID_CODE,"lbl_XUID_CODE");
			// Dependencies are processed once all fields are added and then handed to the form,
			// which is then added to the window.
			objXDepend.Process();
			oXForm.AddXDepend(objXDepend.Depends);
			oWindow.AddWebForm(oXForm);

//-----------------------------------------------------
			_WebCellsPanel.ZZMUKI_EDITION = IXLELIN_EDITION;
			_WebCellsPanel.Name = "Wxf" ;
			_WebCellsPanel.UID_CODE = UID_CODE;
			_WebCellsPanel.USQL_CODE = "QID02173A";
			_WebCellsPanel.STATUS_CODE = "VIEW";
			_WebCellsPanel.IsRender = true;
			_WebCellsPanel.DbName = DbName ;
			_WebCellsPanel.PageSize = 15;
			_WebCellsPanel.OnInit(objHttpContext);
			_WebCellsPanel.WxfLook_Up = true;
			if(_WebCellsPanel.USQL_CODE != "")
			{
				 oWindow.AddWxfPanel(_WebCellsPanel);
			}
//-----------------------------------------------------
			oWindow.DbName = DbName ;
			oWindow.OnInit(objHttpContext);
//-----------------------------------------
			
		}
		/// <summary>
		/// Needs OnInit to have run; builds three toolbars, filters and processes the cells panel,
		/// then writes the window.
		/// </summary>
		public void Render(System.Web.UI.HtmlTextWriter objTextWriter)
		{
			// Publishes the cells panel's view status and the current stage in panel UID02173A.
			objWebPanels.setValue("UID02173A","view_status",_WebCellsPanel.VIEW_STATUS);
			objWebPanels["UID02173A","stage"] = ZZVIEW_STAGEU_CODE;
			
			dbToolbar objdbToolbar = new dbToolbar();
			objdbToolbar.BTNS_CODE = "BASIC;" ;
			objdbToolbar.UID_CODE = UID_CODE;
			objdbToolbar.Trans = Trans;
			// All the toolbars follow the data status of the loaded entity. Set the entity before
			// calling Render.
			objdbToolbar.DATA_STATUS_CODE = _UID02173AEntity.DATA_STATUS_CODE;
			objdbToolbar.Process();
			objWebBTNS = objdbToolbar.XWebBTNS;
			
			// Function buttons from UID02173A_FUNS and Basic_VFS, also tied to the entity's data
			// status.
			ZZBTNS objZZBTNS_FUNS = new ZZBTNS();
			objZZBTNS_FUNS.BTNS_CODE = "UID02173A_FUNS;Basic_VFS";
			objZZBTNS_FUNS.UID_CODE = UID_CODE;
			objZZBTNS_FUNS.BTN_CLASS_CODE = "FUNS";
			objZZBTNS_FUNS.Trans = Trans;
			objZZBTNS_FUNS.DATA_STATUS_CODE = _UID02173AEntity.DATA_STATUS_CODE;
			objZZBTNS_FUNS.Process();

			// Print buttons also receive the view stage, unlike the other two toolbars.
			ZZBTNS objZZBTNS_PRINT = new ZZBTNS();
			objZZBTNS_PRINT.BTNS_CODE = "ADVANCE;UID02173A";
			objZZBTNS_PRINT.UID_CODE = UID_CODE;
			objZZBTNS_PRINT.BTN_CLASS_CODE = "PRINT";
			objZZBTNS_PRINT.VIEW_STAGEU_CODE = ZZVIEW_STAGEU_CODE;
			objZZBTNS_PRINT.Trans = Trans;
			objZZBTNS_PRINT.DATA_STATUS_CODE = _UID02173AEntity.DATA_STATUS_CODE;
			objZZBTNS_PRINT.Process();
			// Toolbars are added in order: basic, functions, print.
			oWindow.AddToolBar(objWebBTNS);
			oWindow.AddToolBar(objZZBTNS_FUNS.XWebBTNS);
			oWindow.AddToolBar(objZZBTNS_PRINT.XWebBTNS);
			
			
			// The stage caption and the view codes are written back into _STATUS_DATA, the same
			// store OnInit read them from, and copied to the window.
			this.objZNTODOTM_USTAGE_CODE.Text = ZZVIEW_STAGEU_CODE;
			_STATUS_DATA["ZZVIEW_STATUS_CODE"] = ZZVIEW_STATUS_CODE;
			_STATUS_DATA["ZZVIEW_STAGEU_CODE"] = ZZVIEW_STAGEU_CODE;
			oWindow.VIEW_STATUS_CODE = ZZVIEW_STATUS_CODE;
			oWindow.VIEW_STAGEU_CODE = ZZVIEW_STAGEU_CODE;
		
//-----------------------------------------------------
			_WebCellsPanel.Trans = Trans ;
			_WebCellsPanel.VIEW_STATUS_CODE = ZZVIEW_STATUS_CODE;
			_WebCellsPanel.VIEW_STAGEU_CODE = ZZVIEW_STAGEU_CODE;
			_WebCellsPanel.ZZEventArgs = ZZEventArgs;
			_WebCellsPanel.Pointer_Value = _UID02173AEntity.PK_DATA;
			if(_WebCellsPanel.USQL_CODE != "")
			{
				// A filter is added only when both the column choice and the lookup text are
				// non-empty.
				if(_WebOption.Text != "" && _WebLookup.Text != "")
				{
					string value = "";
					value += ";ZNTODOTM.TODO_NAME01";
					value += ";ZNTODOTM.TODO_CODE";
					value += ";ZNTODOTM.PRIT_CODE";
					value += ";ZNTODOTM.TODO_STATUS";
					value += ";ZNTODOTM.LOGON_ID";
					value += ";ZNTODOTM.TODO_CLASS";
					value += ";ZNTODOTM.TODO_TAG";
					value += ";ZNTODOTM.TODO_RMKS";
					ZZTrace.Error(ZFILE_NAME, "lookup_xxxxxx" + _WebOption.Text) ;
					
					
					if(_WebOption.Text.IndexOf(";") >= 0)
					{
						_WebCellsPanel.AddXWhereClause("ZZLOOKUP_ANY_COLUMN",_WebOption.Text,_WebLookup.Text) ;
					}
					else if(_WebOption.Text == "ZZLOOKUP_ANY_COLUMN")
					{
						_WebCellsPanel.AddXWhereClause("ZZLOOKUP_ANY_COLUMN",value,_WebLookup.Text) ;
					}
					else
					{
						_WebCellsPanel.AddXWhereClause("",_WebOption.Text,_WebLookup.Text) ;
					}
				}
			}
			// Process runs after the filters and the pointer value are set, so it sees both.
			_WebCellsPanel.Process() ;
//-----------------------------------------------------

			oWindow.WindowsStatus = _STATUS_DATA;
			oWindow.UID_CODE = "UID02173A";
			oWindow.Template = "";
			oWindow.Trans = Trans;
			oWindow.Exceptions = Exceptions;
			oWindow.Render(objTextWriter);
		}
		/// <summary>
		/// Replacing the entity before getValue or Render changes what the controls and toolbars
		/// show.
		/// </summary>
		public UID02173AE Entity
		{
			get{ return _UID02173AEntity;}
			set{ _UID02173AEntity = value;}
		}
		/// <summary>
		/// Quick-search text read by Render's filter.
		/// </summary>
		public string ZZLookup
		{
			get{
				return _WebLookup.Text ;
			}
			set{
			_WebLookup.Text = value;
			}
		}
		/// <summary>
		/// Column choice read by Render's filter; "ZZLOOKUP_ANY_COLUMN" selects all eight columns.
		/// </summary>
		public string ZZWebOption
		{
			get{
				return _WebOption.Text ;
			}
			set{
			_WebOption.Text = value;
			}
		}
		/// <summary>
		/// OnInit replaces any value set here before it runs.
		/// </summary>
		public WebPanels ZZPanels
		{
			get{return this.objWebPanels;}
			set{ objWebPanels = value;}
		}
		/// <summary>
		/// OnInit overwrites this with ZZGeneral.DbName().
		/// </summary>
		public string DbName
		{
			get{return this._DbName;}
			set{_DbName = value;}
		}
		/// <summary>
		/// Set by OnInit from the status store and used as the key into XLiveManagement.
		/// </summary>
		public string ZZLiveBlock
		{
			get{return this._ZZLiveBlock;}
			set{_ZZLiveBlock = value;}
		}
		/// <summary>
		/// Filled in OnInit from the live block and used for the SECURITY_CODE permission check.
		/// </summary>
		public string ZZLOGON_ID
		{
			get{return this._ZZLOGON_ID;}
			set{_ZZLOGON_ID = value;}
		}
		public string ZZEventOpts
		{
			get{return _ZZEventOpts;}
			set{_ZZEventOpts = value;}
		}
		/// <summary>
		/// Render copies this into the status store, the window and the cells panel, so setting it
		/// between OnInit and Render changes all three.
		/// </summary>
		public string ZZVIEW_STATUS_CODE
		{
			get{return _ZZVIEW_STATUS_CODE;}
			set{_ZZVIEW_STATUS_CODE = value;}
		}
		/// <summary>
		/// Render also uses the stage for the panel entry, the print toolbar and the USTAGE_CODE
		/// caption.
		/// </summary>
		public string ZZVIEW_STAGEU_CODE
		{
			get{return _ZZVIEW_STAGEU_CODE;}
			set{_ZZVIEW_STAGEU_CODE = value;}
		}
		public string ZZEventStatus
		{
			get{return _ZZEventStatus;}
			set{_ZZEventStatus = value;}
		}
		public string ZZEventStage
		{
			get{return _ZZEventStage;}
			set{_ZZEventStage = value;}
		}
		public string ZZEventArgs
		{
			get{return _ZZEventArgs;}
			set{_ZZEventArgs = value;}
		}
		/// <summary>
		/// Comes from the status store in OnInit, falling back to the live-block language when
		/// empty.
		/// </summary>
		public string LOGON_LANG
		{
			set{ _LOGON_LANG=value; }
			get{ return _LOGON_LANG; }
		}
		public string ATVT_CODE
		{
			set{ _ATVT_CODE=value; }
			get{ return _ATVT_CODE; }
		}
		public string DATA_STATUS_CODE
		{
			set{ _DATA_STATUS_CODE=value; }
			get{ return _DATA_STATUS_CODE; }
		}		
	}
}
