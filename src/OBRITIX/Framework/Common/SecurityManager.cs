/*
 * Applies per-user, per-company security rules to the controls of ASP.NET Web Forms pages, and
 * registers a page's controls in the database so that rules can be attached to them. Every data
 * call picks the Oracle or MySQL data-access class from UtilitiesBLL.CurrentDBType and uses only
 * Tables[0] of its result, either as a DataTable or turned by GetDict into one column-to-value
 * dictionary per row. SecurePageAndControls reads the rules for a form and user and finds each
 * named control under ContentPlaceHolder1. It then hides the control, disables it, refills it with
 * allowed domain values, or hides a matching grid column. SaveControlsToDatabase walks the same
 * container, recursing through CheckChildren, and inserts each control not yet stored under its
 * parent's new id. The instance OnSpotSecurity methods send the values held in the private fields
 * to insert, update, reset or delete calls, so callers must set the properties before calling
 * them.
 */
#region Include statments
using JalvoTro.BLL;
using Modules.BLL;
using Modules.DAL.DataBase;
using Organizations.BLL;
using System;
using System.Collections.Generic;
using System.Data;
using System.Web.UI;
using System.Web.UI.WebControls;

#endregion Include statments

namespace OBRITIX.Framework.Common
{
    /// <summary>
    /// The static methods act on pages and run lookups directly, while an instance carries one
    /// control-action or control-order record in its private fields for the OnSpotSecurity write
    /// methods.
    /// </summary>
    public class SecurityManager
    {
        /// <summary>
        /// Each property reads and writes one private field declared near the end of the class. The
        /// instance methods read those fields, not the properties. MODIFIED_BY and
        /// MODIFICATION_DATE are sent only by the two update methods.
        /// </summary>
        public string MODIFIED_BY { get => _MODIFIED_BY; set => _MODIFIED_BY = value; }
        public DateTime MODIFICATION_DATE { get => _MODIFICATION_DATE; set => _MODIFICATION_DATE = value; }
        /// <summary>
        /// Identifies the control-action row that OnSpotSecurityUpdateControlAction changes; none
        /// of the insert methods send it.
        /// </summary>
        public int ID { get => _ID; set => _ID = value; }
        /// <summary>
        /// Form code used by the control-order insert, update and reset methods;
        /// OnSpotSecurityInsertControls takes its own Form parameter instead.
        /// </summary>
        public string Form { get => _Form; set => _Form = value; }
        public string Control_Code { get => _Control_Code; set => _Control_Code = value; }
        public string CONTAINER_CODE { get => _CONTAINER_CODE; set => _CONTAINER_CODE = value; }
        public string SORTING_ORDER { get => _SORTING_ORDER; set => _SORTING_ORDER = value; }
        public int NOT_ALLOWED_VALUE { get => _NOT_ALLOWED_VALUE; set => _NOT_ALLOWED_VALUE = value; }
        public int CAM_SMU_ID { get => _CAM_SMU_ID; set => _CAM_SMU_ID = value; }
        public int CAM_APP_ID { get => _CAM_APP_ID; set => _CAM_APP_ID = value; }
        public int CAM_DOM_ID { get => _CAM_DOM_ID; set => _CAM_DOM_ID = value; }
        /// <summary>
        /// Sent as the action type when a control action is inserted or updated.
        /// SecurePageOnControlLevel treats a stored 1 as hide, 2 as disable and 3 as refill with
        /// domain values.
        /// </summary>
        public int ACTION_TYPE { get => _ACTION_TYPE; set => _ACTION_TYPE = value; }
        public int CONTROL_ID { get => _CONTROL_ID; set => _CONTROL_ID = value; }
        /// <summary>
        /// Sent by the control-action insert and update and by every control-order method, but not
        /// by OnSpotSecurityInsertControls or OnSpotSecurityDeleteControlAction.
        /// </summary>
        public int CRG_COM_ID { get => _CRG_COM_ID; set => _CRG_COM_ID = value; }
        /// <summary>
        /// Sent by the control-action insert, update and delete; together with CONTROL_ID it keys
        /// the delete.
        /// </summary>
        public int CSR_GRP_ID { get => _CSR_GRP_ID; set => _CSR_GRP_ID = value; }
        /// <summary>
        /// Sent by both inserts and also by OnSpotSecurityUpdateControlOrder, which passes the
        /// creator fields alongside the modifier fields.
        /// </summary>
        public string CREATED_BY { get => _CREATED_BY; set => _CREATED_BY = value; }
        public DateTime CREATION_DATE { get => _CREATION_DATE; set => _CREATION_DATE = value; }
        /// <summary>
        /// Sent with control-action inserts and updates. The list builders fill the matching
        /// ControlActionData property from the OVERRIDE_BUSINESS_VISIBILITY column.
        /// </summary>
        public int OVERRIDE_BUSINESS_VISIBILTY { get => _OVERRIDE_BUSINESS_VISIBILTY; set => _OVERRIDE_BUSINESS_VISIBILTY = value; }

        /// <summary>
        /// Turns each row into a dictionary keyed by column name, keeping row order and the raw
        /// cell objects, so null cells stay DBNull.Value rather than null. Column names in a
        /// DataTable are unique, so Add never meets a duplicate key, and an empty table gives an
        /// empty list. Example: a row with ID 5 and NAME txtName becomes a dictionary mapping ID to
        /// 5 and NAME to txtName.
        /// </summary>
        public static List<Dictionary<string, object>> GetDict(DataTable dt)
        {
            List<Dictionary<string, object>> rows = new List<Dictionary<string, object>>();
            Dictionary<string, object> row;
            foreach (DataRow dr in dt.Rows)
            {
                row = new Dictionary<string, object>();
                foreach (DataColumn col in dt.Columns)
                {
                    row.Add(col.ColumnName, dr[col]);
                }
                rows.Add(row);
            }
            return rows;
        }

        /// <summary>
        /// Returns the rule rows for a form, user and company; SecurePageOnControlLevel reads NAME,
        /// ID and PARENT_CONTROL from each row. Any database type other than Oracle or MySQL gets
        /// an empty table, which makes the page loop do nothing.
        /// </summary>
        public static System.Data.DataTable GetControlsActionsInFormByUsername(string FRM_CODE, string USERNAME, int CRG_COM_ID)
        {
            if (JalvoTro.BLL.UtilitiesBLL.CurrentDBType == JalvoTro.BLL.UtilitiesBLL.DBType.Oracle)
            {
                Modules.DAL.DataBase.SecurityManager_DAL oSecurityManager_DAL = new Modules.DAL.DataBase.SecurityManager_DAL();
                return oSecurityManager_DAL.GetControlsActionsInFormByUsername(FRM_CODE, USERNAME, CRG_COM_ID).Tables[0];
            }
            else if (JalvoTro.BLL.UtilitiesBLL.CurrentDBType == JalvoTro.BLL.UtilitiesBLL.DBType.MySql)
            {
                Modules.DAL.DataBase.SecurityManager_DAL_My_SQL oSecurityManager_DAL_My_SQL = new Modules.DAL.DataBase.SecurityManager_DAL_My_SQL();
                return oSecurityManager_DAL_My_SQL.GetControlsActionsInFormByUsername(FRM_CODE, USERNAME, CRG_COM_ID).Tables[0];
            }
            return new DataTable();
        }

        /// <summary>
        /// Same query as GetControlsActionsInFormByUsername, with the first table converted by
        /// GetDict; other database types give an empty list.
        /// </summary>
        public static List<Dictionary<string, object>> DictionaryGetControlsActionsInFormByUsername(string FRM_CODE, string USERNAME, int CRG_COM_ID)
        {
            if (JalvoTro.BLL.UtilitiesBLL.CurrentDBType == JalvoTro.BLL.UtilitiesBLL.DBType.Oracle)
            {
                Modules.DAL.DataBase.SecurityManager_DAL oSecurityManager_DAL = new Modules.DAL.DataBase.SecurityManager_DAL();
                return GetDict(oSecurityManager_DAL.GetControlsActionsInFormByUsername(FRM_CODE, USERNAME, CRG_COM_ID).Tables[0]);
            }
            else if (JalvoTro.BLL.UtilitiesBLL.CurrentDBType == JalvoTro.BLL.UtilitiesBLL.DBType.MySql)
            {
                Modules.DAL.DataBase.SecurityManager_DAL_My_SQL oSecurityManager_DAL_My_SQL = new Modules.DAL.DataBase.SecurityManager_DAL_My_SQL();
                return GetDict(oSecurityManager_DAL_My_SQL.GetControlsActionsInFormByUsername(FRM_CODE, USERNAME, CRG_COM_ID).Tables[0]);
            }
            return new List<Dictionary<string, object>>();
        }

        /// <summary>
        /// Looks up the actions stored for one control ID. SecurePageOnControlLevel uses only the
        /// first row, reading its ACTION_TYPE, CONTROL_ID and CAM_DOM_ID.
        /// </summary>
        public static System.Data.DataTable GetAllByControlId(int ID, string USERNAME, int CompanyID)
        {
            if (JalvoTro.BLL.UtilitiesBLL.CurrentDBType == JalvoTro.BLL.UtilitiesBLL.DBType.Oracle)
            {
                Modules.DAL.DataBase.SecurityManager_DAL oSecurityManager_DAL = new Modules.DAL.DataBase.SecurityManager_DAL();
                return oSecurityManager_DAL.GetAllByControlId(ID, USERNAME, CompanyID).Tables[0];
            }
            else if (JalvoTro.BLL.UtilitiesBLL.CurrentDBType == JalvoTro.BLL.UtilitiesBLL.DBType.MySql)
            {
                Modules.DAL.DataBase.SecurityManager_DAL_My_SQL oSecurityManager_DAL_My_SQL = new Modules.DAL.DataBase.SecurityManager_DAL_My_SQL();
                return oSecurityManager_DAL_My_SQL.GetAllByControlId(ID, USERNAME, CompanyID).Tables[0];
            }
            return new DataTable();
        }

        public static List<Dictionary<string, object>> DictionaryGetAllByControlId(int ID, string USERNAME, int CompanyID)
        {
            if (JalvoTro.BLL.UtilitiesBLL.CurrentDBType == JalvoTro.BLL.UtilitiesBLL.DBType.Oracle)
            {
                Modules.DAL.DataBase.SecurityManager_DAL oSecurityManager_DAL = new Modules.DAL.DataBase.SecurityManager_DAL();
                return GetDict(oSecurityManager_DAL.GetAllByControlId(ID, USERNAME, CompanyID).Tables[0]);
            }
            else if (JalvoTro.BLL.UtilitiesBLL.CurrentDBType == JalvoTro.BLL.UtilitiesBLL.DBType.MySql)
            {
                Modules.DAL.DataBase.SecurityManager_DAL_My_SQL oSecurityManager_DAL_My_SQL = new Modules.DAL.DataBase.SecurityManager_DAL_My_SQL();
                return GetDict(oSecurityManager_DAL_My_SQL.GetAllByControlId(ID, USERNAME, CompanyID).Tables[0]);
            }
            return new List<Dictionary<string, object>>();
        }

        /// <summary>
        /// Used by SecurePageOnControlLevel to fetch a rule's parent control, whose NAME is then
        /// taken as the ID of the grid holding a column.
        /// </summary>
        public static System.Data.DataTable GetControlsById(int ID, string USERNAME, int CompanyID)
        {
            if (JalvoTro.BLL.UtilitiesBLL.CurrentDBType == JalvoTro.BLL.UtilitiesBLL.DBType.Oracle)
            {
                Modules.DAL.DataBase.SecurityManager_DAL oSecurityManager_DAL = new Modules.DAL.DataBase.SecurityManager_DAL();
                return oSecurityManager_DAL.GetControlsById(ID, USERNAME, CompanyID).Tables[0];
            }
            else if (JalvoTro.BLL.UtilitiesBLL.CurrentDBType == JalvoTro.BLL.UtilitiesBLL.DBType.MySql)
            {
                Modules.DAL.DataBase.SecurityManager_DAL_My_SQL oSecurityManager_DAL_My_SQL = new Modules.DAL.DataBase.SecurityManager_DAL_My_SQL();
                return oSecurityManager_DAL_My_SQL.GetControlsById(ID, USERNAME, CompanyID).Tables[0];
            }
            return new DataTable();
        }

        public static List<Dictionary<string, object>> DictionaryGetControlsById(int ID, string USERNAME, int CompanyID)
        {
            if (JalvoTro.BLL.UtilitiesBLL.CurrentDBType == JalvoTro.BLL.UtilitiesBLL.DBType.Oracle)
            {
                Modules.DAL.DataBase.SecurityManager_DAL oSecurityManager_DAL = new Modules.DAL.DataBase.SecurityManager_DAL();
                return GetDict(oSecurityManager_DAL.GetControlsById(ID, USERNAME, CompanyID).Tables[0]);
            }
            else if (JalvoTro.BLL.UtilitiesBLL.CurrentDBType == JalvoTro.BLL.UtilitiesBLL.DBType.MySql)
            {
                Modules.DAL.DataBase.SecurityManager_DAL_My_SQL oSecurityManager_DAL_My_SQL = new Modules.DAL.DataBase.SecurityManager_DAL_My_SQL();
                return GetDict(oSecurityManager_DAL_My_SQL.GetControlsById(ID, USERNAME, CompanyID).Tables[0]);
            }
            return new List<Dictionary<string, object>>();
        }

        /// <summary>
        /// Supplies the NAME and VALUE rows that FillDomainControls binds. The first argument is
        /// the domain id and ControlID the control, in the order FillDomainControls passes them.
        /// </summary>
        public static System.Data.DataTable GetDomainValuesByIdNew(int ID, int ControlID, string USERNAME, int CompanyID, int appID)
        {
            if (JalvoTro.BLL.UtilitiesBLL.CurrentDBType == JalvoTro.BLL.UtilitiesBLL.DBType.Oracle)
            {
                Modules.DAL.DataBase.SecurityManager_DAL oSecurityManager_DAL = new Modules.DAL.DataBase.SecurityManager_DAL();
                return oSecurityManager_DAL.GetDomainValuesByIdNew(ID, ControlID, USERNAME, CompanyID, appID).Tables[0];
            }
            else if (JalvoTro.BLL.UtilitiesBLL.CurrentDBType == JalvoTro.BLL.UtilitiesBLL.DBType.MySql)
            {
                Modules.DAL.DataBase.SecurityManager_DAL_My_SQL oSecurityManager_DAL_My_SQL = new Modules.DAL.DataBase.SecurityManager_DAL_My_SQL();
                return oSecurityManager_DAL_My_SQL.GetDomainValuesByIdNew(ID, ControlID, USERNAME, CompanyID, appID).Tables[0];
            }
            return new DataTable();
        }

        /// <summary>
        /// Loads the rules for the form and user once, then handles each rule row on its own. If a
        /// row's NAME finds a control under ContentPlaceHolder1, the first action row for its ID is
        /// applied to that control. If NAME finds nothing, the row is treated as a possible grid
        /// column under its PARENT_CONTROL. A failure on one row is caught inside the loop, so the
        /// remaining rows still run.
        /// </summary>
        private static void SecurePageOnControlLevel(string FormCode, Page page, string UserName, int CompanyID, int AppID, ListItem lst)
        {
            Control oControl = null;
            try
            {
                DataTable dt = GetControlsActionsInFormByUsername(FormCode, UserName, CompanyID);
                for (int i = 0; i < dt.Rows.Count; i++)
                {
                    // If any step for this row throws, the catch below inserts lst at index 0 of
                    // oControl when that is a System.Web DropDownList, and for any other type does
                    // nothing. The error is not logged, and the loop moves on to the next row.
                    try
                    {
                        // FindControl on the form does not reach into the placeholder's contents,
                        // so the placeholder is fetched first and rule names are looked up inside
                        // it. A page without ContentPlaceHolder1 leaves ctl null, and the next
                        // line throws into the row's catch.
                        Control ctl = page.Form.FindControl("ContentPlaceHolder1");
                        // FindControl returns null when NAME is not found under the placeholder,
                        // as for a stored grid-column name. That null sends the row to the
                        // grid-column branch below.
                        oControl = ctl.FindControl(dt.Rows[i]["NAME"].ToString());
                        GetUserControls(page.Controls);
                        if (oControl != null)
                        {
                            // Only the first action row is used. If the lookup returns no rows,
                            // Rows[0] throws and the row falls to the catch. IDs are parsed from
                            // their text form, so a null cell, which reads as an empty string,
                            // makes int.Parse throw in the same way.
                            DataTable dtControls = GetAllByControlId(int.Parse(dt.Rows[i]["ID"].ToString()),
                                                                UserName, CompanyID);
                            // ACTION_TYPE is compared as text. "2" disables the control, "1" sets
                            // Visible to false and "3" rebinds it to domain values, while any
                            // other value leaves the control unchanged.
                            if (dtControls.Rows[0]["ACTION_TYPE"].ToString() == "2")
                            {
                                DoAvailabilityOperations(oControl);
                            }
                            else if (dtControls.Rows[0]["ACTION_TYPE"].ToString() == "1")
                            {
                                oControl.Visible = false;
                            }
                            else if (dtControls.Rows[0]["ACTION_TYPE"].ToString() == "3")
                            {
                                // CONTROL_ID and CAM_DOM_ID come from the action row, not the rule
                                // row. A null CAM_DOM_ID makes int.Parse throw, so the row falls
                                // to the catch, which puts lst back at the top of a DropDownList.
                                FillDomainControls(oControl, int.Parse(dtControls.Rows[0]["CONTROL_ID"].ToString()),
                             int.Parse(dtControls.Rows[0]["CAM_DOM_ID"].ToString()), UserName, CompanyID, AppID, lst);
                            }
                        }
                        else
                        {
                            // No control carries this NAME directly, which is the case for grid
                            // columns, whose stored names begin with Column_. The action row is
                            // still fetched for its ACTION_TYPE.
                            DataTable dtControls = GetAllByControlId(int.Parse(dt.Rows[i]["ID"].ToString()),
                                                                UserName, CompanyID);
                            int parentControlID = 0;
                            // TryParse leaves parentControlID at 0 when PARENT_CONTROL is empty or
                            // not a number, and the parent lookup then runs with id 0.
                            int.TryParse(dt.Rows[i]["PARENT_CONTROL"].ToString(), out parentControlID);
                            DataTable dtParent = SecurityManager.GetControlsById(parentControlID, UserName, CompanyID);
                            // Without a parent row nothing is hidden. With one, the parent's NAME
                            // is used as the grid ID and looked up under the same placeholder.
                            if (dtParent.Rows.Count > 0)
                            {
                                SecurityManager.HideGridControlsInGrid(ctl,dt.Rows[i]["NAME"].ToString(),
                                    int.Parse(dtControls.Rows[0]["ACTION_TYPE"].ToString()), dtParent.Rows[0]["NAME"].ToString());
                            }
                        }
                    }
                    catch(Exception)
                    {
                        (oControl as DropDownList)?.Items.Insert(0, lst);
                    }
                   
                }
            }
            catch (Exception ex)
            {
                // Errors outside the row loop, such as a failure of the rules query, are logged
                // through LogLibrary.WriteErrorLog. They are then rethrown as a new Exception
                // whose message is that call's return value.
                throw new Exception(LogLibrary.WriteErrorLog(ex));
            }
        }

        public static void GetUserControls(ControlCollection controls)
        {
            foreach (Control ctl in controls)
            {
                if (ctl.Controls.Count>0)
                {
                    GetUserControls(ctl.Controls);
                }
            }
        }

        /// <summary>
        /// Hides the column of a Mibera GridView whose rebuilt key matches ControlName. Names that
        /// do not contain "Column_" are ignored, and that test is case-sensitive. The empty catch
        /// swallows every exception, so the caller never sees an error from here.
        /// </summary>
        private static void HideGridControlsInGrid(Control ParentControl, string ControlName,int ActionType,
            string ParentControlName)
        {
            try
            {
                if (ControlName.Contains("Column_"))
                {
                    Control oControl;
                    // The grid is found by the parent's NAME inside the same container the rule
                    // loop searched. A control that is not a Mibera GridView, or one that is not
                    // found there, is left as it is.
                    oControl = ParentControl.FindControl(ParentControlName);
                    if (oControl!=null)
                    {
                        // Only Mibera GridView columns are handled here. A standard GridView parent
                        // leaves its columns untouched.
                        if (oControl is Mibera.Controls.GridView)
                        {
                            Mibera.Controls.GridView gdvw = (Mibera.Controls.GridView)oControl;
                            if (gdvw!=null)
                            {
                                for (int i = 0; i < gdvw.Columns.Count; i++)
                                {
                                    // Spaces are removed from the column's own HeaderText, not
                                    // from a copy, so the grid shows the changed header for every
                                    // column visited that had a space, matched or not.
                                    if (gdvw.Columns[i].HeaderText.Contains(" "))
                                    {
                                        gdvw.Columns[i].HeaderText = gdvw.Columns[i].HeaderText.Replace(" ", "");
                                    }
                                    // Each stored grid-column name (registered with the raw header)
                                    // is compared, its spaces removed, against a key built
                                    // here from the literal "COLUMN_", the grid ID, an underscore
                                    // and the header text with spaces removed. Both sides are
                                    // upper-cased, so case never matters. For example, grid
                                    // "gvOrders" with header "Amount" gives
                                    // "COLUMN_GVORDERS_AMOUNT", which matches a stored
                                    // "Column_gvOrders_Amount".
                                    if (("COLUMN_"+ParentControlName.ToUpper() + "_" + gdvw.Columns[i].HeaderText.ToUpper()) == ControlName.Replace(" ", "").ToUpper())
                                    {
                                        // Action codes 1 and 2 both set Visible to false here; any
                                        // other code, including 3, leaves the column shown.
                                        if (ActionType == 1)
                                        {
                                            gdvw.Columns[i].Visible = false;
                                        }
                                        else if (ActionType == 2)
                                        {
                                          gdvw.Columns[i].Visible = false;
                                        }

                                    }
                                }
                            }
                        }

                    }
                }
            }
            catch
            {
            }
            }

        /// <summary>
        /// Replaces a list control's items with the domain values allowed for this control, user
        /// and company, binding NAME as text and VALUE as value. System.Web and Mibera drop-down
        /// lists get lst inserted at index 0 after binding; a ListBox does not. Any other control
        /// type is left untouched, although the domain query has already run.
        /// </summary>
        private static void FillDomainControls(Control oControl, int ControlId, int DomainID,
                                               string UserName, int CompanyID, int AppID, ListItem lst)
        {
            DataTable dtDomains = GetDomainValuesByIdNew(DomainID, ControlId, UserName, CompanyID, AppID);
            // The System.Web DropDownList test comes first, so a control that passes it never
            // reaches the Mibera branch.
            if (oControl is DropDownList)
            {
                ((DropDownList)oControl).Items.Clear();
                ((DropDownList)oControl).DataSource = dtDomains;
                ((DropDownList)oControl).DataTextField = "NAME";
                ((DropDownList)oControl).DataValueField = "VALUE";
                ((DropDownList)oControl).DataBind();
                ((DropDownList)oControl).Items.Insert(0,lst);
                
            }
            else if (oControl is Mibera.Controls.DropDownList)
            {
                ((Mibera.Controls.DropDownList)oControl).Items.Clear();
                ((Mibera.Controls.DropDownList)oControl).DataSource = dtDomains;
                ((Mibera.Controls.DropDownList)oControl).DataTextField = "NAME";
                ((Mibera.Controls.DropDownList)oControl).DataValueField = "VALUE";
                ((Mibera.Controls.DropDownList)oControl).DataBind();
                ((Mibera.Controls.DropDownList)oControl) .Items.Insert(0, lst);
                 
            }

            else if (oControl is System.Web.UI.WebControls.ListBox)
            {

                ((System.Web.UI.WebControls.ListBox)oControl).Items.Clear();
                ((System.Web.UI.WebControls.ListBox)oControl).DataSource = dtDomains;
                ((System.Web.UI.WebControls.ListBox)oControl).DataTextField = "NAME";
                ((System.Web.UI.WebControls.ListBox)oControl).DataValueField = "VALUE";
                ((System.Web.UI.WebControls.ListBox)oControl).DataBind();
            }
        }

        /// <summary>
        /// Disables a control by setting Enabled to false, testing types in the order written and
        /// stopping at the first match. A control whose type is not listed, such as a ListBox or
        /// RadioButtonList, stays enabled. Exceptions are swallowed, so a failure leaves the
        /// control as it was and raises no error.
        /// </summary>
        private static void DoAvailabilityOperations(Control cnt)
        {
            try
            {
                // Because "is" also matches subclasses, a control is handled by the first listed
                // type it inherits from, so moving a branch can change which cast runs.
                if (cnt is System.Web.UI.WebControls.Button)
                {
                    ((System.Web.UI.WebControls.Button)cnt).Enabled = false;
                }
                else if (cnt is System.Web.UI.WebControls.Label)
                {
                    ((System.Web.UI.WebControls.Label)cnt).Enabled = false;
                }
                else if (cnt is Label)
                {
                    ((System.Web.UI.WebControls.Label)cnt).Enabled = false;
                }
                else if (cnt is System.Web.UI.WebControls.TextBox)
                {
                    ((System.Web.UI.WebControls.TextBox)cnt).Enabled = false;
                }
                else if (cnt is System.Web.UI.WebControls.CheckBox)
                {
                    ((System.Web.UI.WebControls.CheckBox)cnt).Enabled = false;
                }
                else if (cnt is System.Web.UI.WebControls.RadioButton)
                {
                    ((System.Web.UI.WebControls.RadioButton)cnt).Enabled = false;
                }
                else if (cnt is System.Web.UI.WebControls.HyperLink)
                {
                    ((System.Web.UI.WebControls.HyperLink)cnt).Enabled = false;
                }
                else if (cnt is System.Web.UI.WebControls.LinkButton)
                {
                    ((System.Web.UI.WebControls.LinkButton)cnt).Enabled = false;
                }
                else if (cnt is System.Web.UI.WebControls.ImageButton)
                {
                    ((System.Web.UI.WebControls.ImageButton)cnt).Enabled = false;
                }
                else if (cnt is System.Web.UI.WebControls.DropDownList)
                {
                    ((System.Web.UI.WebControls.DropDownList)cnt).Enabled = false;
                }
                else if (cnt is System.Web.UI.WebControls.DataList)
                {
                    ((System.Web.UI.WebControls.DataList)cnt).Enabled = false;
                }
                else if (cnt is System.Web.UI.WebControls.CheckBoxList)
                {
                    ((System.Web.UI.WebControls.CheckBoxList)cnt).Enabled = false;
                }
                else if (cnt is Mibera.Controls.DropDownList)
                {
                    ((System.Web.UI.WebControls.WebControl)(Mibera.Controls.DropDownList)cnt).Enabled = false;
                }
                else if (cnt is Mibera.Controls.GridView)
                {
                    ((System.Web.UI.WebControls.WebControl)(Mibera.Controls.GridView)cnt).Enabled = false;
                }
                else if (cnt is System.Web.UI.WebControls.GridView)
                {
                    ((System.Web.UI.WebControls.GridView)cnt).Enabled = false;
                }
                else if (cnt is System.Web.UI.WebControls.Panel)
                {
                    ((System.Web.UI.WebControls.Panel)cnt).Enabled = false;
                }
                else if (cnt is System.Web.UI.WebControls.RequiredFieldValidator)
                {
                    ((System.Web.UI.WebControls.RequiredFieldValidator)cnt).Enabled = false;
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Public entry for securing a page. It rejects a null page before any database work, then
        /// applies the form's rules for this user, company and application. lst is the item placed
        /// at the top of drop-down lists that are refilled or whose rule fails.
        /// </summary>
        public static void SecurePageAndControls(Page page, string UserName, string FormCode, int CompanyID, 
                            int AppID,ListItem lst)
        {
            if (page == null)
            {
                throw new ArgumentNullException("page");
            }
            SecurePageOnControlLevel(FormCode, page, UserName, CompanyID, AppID,lst);
        }

        /// <summary>
        /// Returns the access result from the data layer unchanged. This method has no empty
        /// fallback: any database type other than Oracle uses the MySQL data-access class.
        /// </summary>
        public static int CheckPageAccessForUser(string CAM_FRM_CODE, string USERNAME, int CRG_COM_ID, int CAM_APP_ID)
        {
            if (UtilitiesBLL.CurrentDBType == UtilitiesBLL.DBType.Oracle)
            {
                Modules.DAL.DataBase.SecurityManager_DAL oSecurityManager_DAL = new Modules.DAL.DataBase.SecurityManager_DAL();
                return oSecurityManager_DAL.CheckPageAccessForUser(CAM_FRM_CODE, USERNAME, CRG_COM_ID, CAM_APP_ID);
            }
            else
            {
                Modules.DAL.DataBase.SecurityManager_DAL_My_SQL oSecurityManager_DAL = new Modules.DAL.DataBase.SecurityManager_DAL_My_SQL();
                return oSecurityManager_DAL.CheckPageAccessForUser(CAM_FRM_CODE, USERNAME, CRG_COM_ID, CAM_APP_ID);
            }
        }

        /// <summary>
        /// Registers, for FormCode, the controls placed directly in ContentPlaceHolder1 and the
        /// descendants of those that have children. The stored rows are read once and passed down,
        /// so rows inserted during this call are not in that table and later checks see only what
        /// existed before it.
        /// </summary>
        public static void SaveControlsToDatabase(Page page, string FormCode)
        {
            try
            {
                if (page == null)
                {
                    throw new ArgumentNullException("page");
                }

                // If the page has no ContentPlaceHolder1, Container is null, the loop throws, and
                // the catch logs the error and rethrows.
                Control Container = page.Form.FindControl("ContentPlaceHolder1");
                DataTable allControlsInPages = GetFormControlsByFormCode(FormCode);


                for (int i = 0; i < Container.Controls.Count; i++)
                {
                    // Skips controls whose ID is null or empty, since stored rows are matched by
                    // ID. It also skips the two IDs that CheckUserControl returns true for.
                    if (Container.Controls[i].ID != string.Empty && Container.Controls[i].ID != null && !CheckUserControl(Container.Controls[i].ID.ToString()))
                    {

                        // A stored control is still visited when it has children, so that new
                        // descendants can be registered. A stored control without children is
                        // skipped.
                        if (!IsControlStored(FormCode, allControlsInPages, Container.Controls[i]) ||
                                 Container.Controls[i].Controls.Count > 0)
                        {
                            // LiteralControl, the plain markup between server controls, is never
                            // registered.
                            if (Container.Controls[i].GetType().ToString() != "System.Web.UI.LiteralControl")
                            {
                                    // A top-level control with children, other than a RadComboBox,
                                    // is not inserted itself; each of its children goes to
                                    // CheckChildren with parent id -1. A RadComboBox, whose inner
                                    // controls are not walked, and a childless control are saved
                                    // directly with parent -1.
                                    if (Container.Controls[i].Controls.Count > 0 && Container.Controls[i].GetType().ToString() != "Telerik.Web.UI.RadComboBox")
                                    {
                                         for (int j = 0; j < Container.Controls[i].Controls.Count; j++)
                                        {
                                            CheckChildren(FormCode,
                                                Container.Controls[i].Controls[j], Container.Controls[i],
                                                            allControlsInPages, -1);
                                        }
                                    }
                                    else
                                    {
                                        SaveControls(FormCode, Container.Controls[i], -1);
                                    }


                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                throw new Exception(LogLibrary.WriteErrorLog(ex));
            }
        }

        /// <summary>
        /// Returns true only for the IDs txtDateReader and txtDate, which SaveControlsToDatabase
        /// then leaves out. The comparison is exact and case-sensitive.
        /// </summary>
        private static bool CheckUserControl(string ControlID)
        {
                        bool bRet = false;
            if (ControlID == "txtDateReader" || ControlID=="txtDate")
            {
                bRet = true;
            }
            
            return bRet;
        }

        /// <summary>
        /// Looks for a stored row of this form whose CONTROL_ID equals "Column_", the grid ID, an
        /// underscore and the header text, the same string SaveGridColumnsControls inserts. The
        /// match is exact, case-sensitive and keeps spaces. So grid gvOrders with header Order Date
        /// looks for Column_gvOrders_Order Date, and a header changed after registration counts as
        /// a new column.
        /// </summary>
        private static bool IsControlStored(string FormCode, DataTable allControlsInPages,
                                    DataControlField childCtrl, string GridID)
        {
            bool bFound = false;
            for (int i = 0; i < allControlsInPages.Rows.Count; i++)
            {
                if (allControlsInPages.Rows[i]["CAM_FRM_CODE"].ToString() == FormCode &&
                    allControlsInPages.Rows[i]["CONTROL_ID"].ToString().Equals("Column_" + GridID + "_" + childCtrl.HeaderText))
                {
                    bFound = true;
                    return bFound;
                }
            }
            return bFound;
        }

        /// <summary>
        /// Scans the preloaded rows for one with this form code and a CONTROL_ID equal to the
        /// control's ID, case-sensitive, and returns at the first match. It returns false for an
        /// empty table or a control with a null ID.
        /// </summary>
        private static bool IsControlStored(string FormCode, DataTable allControlsInPages,Control childCtrl)
        {
            bool bFound = false;
            for (int i = 0; i < allControlsInPages.Rows.Count; i++)
            {
                if (allControlsInPages.Rows[i]["CAM_FRM_CODE"].ToString() == FormCode &&
                    allControlsInPages.Rows[i]["CONTROL_ID"].ToString().Equals(childCtrl.ID))
                {
                    bFound = true;
                    return bFound;
                }
            }
            return bFound;
        }

        /// <summary>
        /// Registers childCtrl and, recursively, its descendants, with ParentID as the database id
        /// of the nearest saved ancestor. A Mibera GridView is handled apart, so its columns rather
        /// than its child controls are registered beneath it.
        /// </summary>
        public static void CheckChildren(string FormCode, Control childCtrl, Control parentCtrl,
                                       DataTable allControlsInPages, decimal ParentID)
        {
            decimal ID = 0;
            // When the control is already stored the method does nothing more, so the descendants
            // of a stored control are not visited here, even new ones.
            bool bIsSaved = IsControlStored(FormCode, allControlsInPages, childCtrl);
            if (bIsSaved == false)
            {

                // An Mibera GridView is saved first so that its new database id can be used as the
                // parent of each column row stored next. The grid's child controls are not walked.
                if (childCtrl is Mibera.Controls.GridView)
                {
                    Mibera.Controls.GridView gvData = childCtrl as Mibera.Controls.GridView;
                    if (gvData != null)
                    {
                        decimal GridCtrlID = SaveControls(FormCode, gvData, ParentID);
                        for (int i = 0; i < gvData.Columns.Count; i++)
                        {
                            // Columns already stored are skipped. The rest are inserted with
                            // GridCtrlID, the value SaveControls returned for the grid, as their
                            // parent.
                            if (!IsControlStored(FormCode, allControlsInPages, gvData.Columns[i], (gvData).ID))
                            {
                                ID = SaveGridColumnsControls(FormCode, gvData.Columns[i], GridCtrlID, (gvData).ID);
                            }
                        }
                    }
                }

                else
                {
                    if (!bIsSaved)
                    {
                        // SaveControls returns -1 when the control's type is unknown or its ID is
                        // null, and that -1 then becomes the parent id of its children.
                        ID = SaveControls(FormCode, childCtrl, ParentID);
                    }
                    if (childCtrl.Controls.Count > 0)
                    {
                        if (bIsSaved == true)
                        {
                            ID = GetCurrentControlID(FormCode, allControlsInPages, childCtrl);
                        }
                        
                        // Children are saved under the id just obtained. For example, a Panel
                        // inserted with id 57 passes 57 to each child, while a container of
                        // unknown type passes -1, so its children are recorded like top-level
                        // controls.
                        ParentID = ID;
                        for (int j = 0; j < childCtrl.Controls.Count; j++)
                        {
                            CheckChildren(FormCode,
                                childCtrl.Controls[j], childCtrl,
                                allControlsInPages, ParentID);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Returns the ID cell of the first preloaded row for this form whose CONTROL_ID equals the
        /// control's ID, or 0 when there is none. Convert.ToDecimal throws if that cell is DBNull.
        /// </summary>
        private static decimal GetCurrentControlID(string FormCode, DataTable allControlsInPages, Control childCtrl)
        {
            decimal ID = new decimal();
            for (int i = 0; i < allControlsInPages.Rows.Count; i++)
            {
                if (allControlsInPages.Rows[i]["CAM_FRM_CODE"].ToString() == FormCode &&
                    allControlsInPages.Rows[i]["CONTROL_ID"].ToString().Equals(childCtrl.ID))
                {
                    ID = Convert.ToDecimal(allControlsInPages.Rows[i]["ID"]);
                    return ID;
                }
            }
            return ID;
        }

        /// <summary>
        /// Inserts one control row with its ID, form code, numeric type and parent id, and returns
        /// InsertControls' result cast to decimal, which callers use as the parent id for the
        /// control's children. A control whose type maps to 0, or whose ID is null, is not inserted
        /// and -1 is returned. Any database type other than Oracle uses the MySQL class.
        /// </summary>
        private static decimal SaveControls(string FormCode, Control childCtrl, decimal parentCtrlID)
        {

            if (UtilitiesBLL.CurrentDBType == UtilitiesBLL.DBType.Oracle)
            {
                decimal ID = -1;
                Modules.DAL.DataBase.SecurityManager_DAL oSecurityManager_DAL = new Modules.DAL.DataBase.SecurityManager_DAL();
                // GetControlType runs twice for an inserted control, once for the test and once
                // for the value passed, and both calls give the same code.
                if (GetControlType(childCtrl) > 0 && childCtrl.ID != null)
                {
                    ID = (decimal)oSecurityManager_DAL.InsertControls(childCtrl.ID, FormCode,
                                GetControlType(childCtrl), parentCtrlID);
                }
                return ID;
            }
            else
            {
                decimal ID = -1;
                Modules.DAL.DataBase.SecurityManager_DAL_My_SQL oSecurityManager_DAL = new Modules.DAL.DataBase.SecurityManager_DAL_My_SQL();
                if (GetControlType(childCtrl) > 0 && childCtrl.ID != null)
                {
                    ID = (decimal)oSecurityManager_DAL.InsertControls(childCtrl.ID, FormCode,
                      GetControlType(childCtrl), parentCtrlID);
                }
                return ID;
            }
        }

        /// <summary>
        /// Inserts a grid column as a control named "Column_", the grid ID, an underscore and the
        /// raw header text, with type DataGridColumn (16) and the grid's id as parent. The header
        /// keeps its spaces here; HideGridControlsInGrid strips them from both sides when it
        /// matches.
        /// </summary>
        private static decimal SaveGridColumnsControls(string FormCode, DataControlField childCtrl, 
                                decimal parentCtrlID,string GridID)
        {
            if (UtilitiesBLL.CurrentDBType == UtilitiesBLL.DBType.Oracle)
            {
                Modules.DAL.DataBase.SecurityManager_DAL oSecurityManager_DAL = new Modules.DAL.DataBase.SecurityManager_DAL();
                return (decimal)oSecurityManager_DAL.InsertControls("Column_" + GridID+"_" + childCtrl.HeaderText, FormCode,
                            Convert.ToDecimal(ControlType.DataGridColumn), parentCtrlID);
            }
            else if (UtilitiesBLL.CurrentDBType == UtilitiesBLL.DBType.MySql)
            {
                Modules.DAL.DataBase.SecurityManager_DAL_My_SQL oSecurityManager_DAL = new Modules.DAL.DataBase.SecurityManager_DAL_My_SQL();
                return (decimal)oSecurityManager_DAL.InsertControls("Column_" + GridID + "_" + childCtrl.HeaderText, FormCode,
                            Convert.ToDecimal(ControlType.DataGridColumn), parentCtrlID);
            }


            // Database types other than Oracle and MySQL fall through to the Oracle data-access
            // class rather than returning an empty result.
            Modules.DAL.DataBase.SecurityManager_DAL DBoSecurityManager_DAL= new Modules.DAL.DataBase.SecurityManager_DAL();
            return (decimal)DBoSecurityManager_DAL.InsertControls("Column_" + GridID + "_" + childCtrl.HeaderText, FormCode,
                         Convert.ToDecimal(ControlType.DataGridColumn), parentCtrlID);
            
        }

        /// <summary>
        /// Only Oracle is queried here. Under MySQL or any other type an empty DataTable is
        /// returned, whereas DictionaryGetFormByUrl below also queries MySQL.
        /// </summary>
        public static DataTable GetFormByUrl(string URL, string Username)
        {
            if (UtilitiesBLL.CurrentDBType == UtilitiesBLL.DBType.Oracle)
            {
                Modules.DAL.DataBase.SecurityManager_DAL oSecurityManager_DAL = new Modules.DAL.DataBase.SecurityManager_DAL();
                return oSecurityManager_DAL.GetFormByURL(URL, Username).Tables[0];
            }
            return new DataTable();
        }

        /// <summary>
        /// Same form lookup by URL and user, converted with GetDict, with both Oracle and MySQL
        /// branches and an empty list for other types.
        /// </summary>
        public static List<Dictionary<string, object>> DictionaryGetFormByUrl(string URL, string Username)
        {
            if (UtilitiesBLL.CurrentDBType == UtilitiesBLL.DBType.Oracle)
            {
                Modules.DAL.DataBase.SecurityManager_DAL oSecurityManager_DAL = new Modules.DAL.DataBase.SecurityManager_DAL();
                return GetDict(oSecurityManager_DAL.GetFormByURL(URL, Username).Tables[0]);
            }
            else if (UtilitiesBLL.CurrentDBType == UtilitiesBLL.DBType.MySql)
            {
                Modules.DAL.DataBase.SecurityManager_DAL_My_SQL oSecurityManager_DAL_My_SQL = new Modules.DAL.DataBase.SecurityManager_DAL_My_SQL();
                return GetDict(oSecurityManager_DAL_My_SQL.GetFormByURL(URL, Username).Tables[0]);
            }
            return new List<Dictionary<string, object>>();
        }

        /// <summary>
        /// Returns the first table of the form lookup for a menu item and application, passing the
        /// nullable ID through unchanged, or an empty table for database types other than Oracle
        /// and MySQL.
        /// </summary>
        public static DataTable GetFormByMenuID(int? ID, int appID)
        {
            if (UtilitiesBLL.CurrentDBType == UtilitiesBLL.DBType.Oracle)
            {
                Modules.DAL.DataBase.SecurityManager_DAL oSecurityManager_DAL = new Modules.DAL.DataBase.SecurityManager_DAL();
                return oSecurityManager_DAL.GetFormByMenuID(ID, appID).Tables[0];
            }
            else if (UtilitiesBLL.CurrentDBType == UtilitiesBLL.DBType.MySql)
            {
                Modules.DAL.DataBase.SecurityManager_DAL_My_SQL oSecurityManager_DAL = new Modules.DAL.DataBase.SecurityManager_DAL_My_SQL();
                return oSecurityManager_DAL.GetFormByMenuID(ID, appID).Tables[0];
            }
            return new DataTable();
        }

        public static List<Dictionary<string, object>> DictionaryGetFormByMenuID(int? ID, int appID)
        {
            if (UtilitiesBLL.CurrentDBType == UtilitiesBLL.DBType.Oracle)
            {
                Modules.DAL.DataBase.SecurityManager_DAL oSecurityManager_DAL = new Modules.DAL.DataBase.SecurityManager_DAL();
                return GetDict(oSecurityManager_DAL.GetFormByMenuID(ID, appID).Tables[0]);
            }
            else if (UtilitiesBLL.CurrentDBType == UtilitiesBLL.DBType.MySql)
            {
                Modules.DAL.DataBase.SecurityManager_DAL_My_SQL oSecurityManager_DAL = new Modules.DAL.DataBase.SecurityManager_DAL_My_SQL();
                return GetDict(oSecurityManager_DAL.GetFormByMenuID(ID, appID).Tables[0]);
            }
            return new List<Dictionary<string, object>>();
        }
        /// <summary>
        /// Supplies the stored control rows that SaveControlsToDatabase checks against.
        /// IsControlStored and GetCurrentControlID read CAM_FRM_CODE, CONTROL_ID and ID from them.
        /// </summary>
        public static DataTable GetFormControlsByFormCode(string FormCode)
        {
            if (UtilitiesBLL.CurrentDBType == UtilitiesBLL.DBType.Oracle)
            {
                Modules.DAL.DataBase.SecurityManager_DAL oSecurityManager_DAL = new Modules.DAL.DataBase.SecurityManager_DAL();
                return oSecurityManager_DAL.GetFormControlsByFormCode(FormCode).Tables[0];
            }
            else if (UtilitiesBLL.CurrentDBType == UtilitiesBLL.DBType.MySql)
            {
                Modules.DAL.DataBase.SecurityManager_DAL_My_SQL oSecurityManager_DAL_My_SQL = new Modules.DAL.DataBase.SecurityManager_DAL_My_SQL();
                return oSecurityManager_DAL_My_SQL.GetFormControlsByFormCode(FormCode).Tables[0];
            }
            return new DataTable();
        }

        /// <summary>
        /// Instance method that reads no instance state. It returns the first table of the
        /// preferences query, or an empty table for other database types.
        /// </summary>
        public DataTable GetCorePreferences()
        {
            if (UtilitiesBLL.CurrentDBType == UtilitiesBLL.DBType.Oracle)
            {
                Modules.DAL.DataBase.SecurityManager_DAL oSecurityManager_DAL = new Modules.DAL.DataBase.SecurityManager_DAL();
                return oSecurityManager_DAL.GetPreferences().Tables[0];
            }
            else if (UtilitiesBLL.CurrentDBType == UtilitiesBLL.DBType.MySql)
            {
                Modules.DAL.DataBase.SecurityManager_DAL_My_SQL oSecurityManager_DAL_My_SQL = new Modules.DAL.DataBase.SecurityManager_DAL_My_SQL();
                return oSecurityManager_DAL_My_SQL.GetPreferences().Tables[0];
            }
            return new DataTable();
        }

        /// <summary>
        /// Same preferences query as GetCorePreferences, converted row by row with GetDict.
        /// </summary>
        public List<Dictionary<string, object>> DictionaryGetPreferences()
        {
            if (UtilitiesBLL.CurrentDBType == UtilitiesBLL.DBType.Oracle)
            {
                Modules.DAL.DataBase.SecurityManager_DAL oSecurityManager_DAL = new Modules.DAL.DataBase.SecurityManager_DAL();
                return GetDict(oSecurityManager_DAL.GetPreferences().Tables[0]);
            }
            else if (UtilitiesBLL.CurrentDBType == UtilitiesBLL.DBType.MySql)
            {
                Modules.DAL.DataBase.SecurityManager_DAL_My_SQL oSecurityManager_DAL_My_SQL = new Modules.DAL.DataBase.SecurityManager_DAL_My_SQL();
                return GetDict(oSecurityManager_DAL_My_SQL.GetPreferences().Tables[0]);
            }
            return new List<Dictionary<string, object>>();
        }
        /// <summary>
        /// Maps a control to the numeric ControlType code saved with it. Third-party names share a
        /// code with the matching System.Web type; for example, a Telerik RadComboBox is saved as
        /// DropDownList, code 9.
        /// </summary>
        private static decimal GetControlType(Control cnt)
        {
            // Matching uses the exact runtime type name, case included, so a subclass of a listed
            // control falls to the default case.
            switch (cnt.GetType().ToString())
            {
                case "System.Web.UI.WebControls.DataControlField":
                    return Convert.ToDecimal(ControlType.DataGridColumn);

                case "Mibera.Controls.Button":
                case "System.Web.UI.WebControls.Button":
                    return Convert.ToDecimal(ControlType.Button);

                case "Mibera.Controls.Label":
                case "System.Web.UI.WebControls.Label":
                    return Convert.ToDecimal(ControlType.Label);

                case "MIBERA..Controls.TextBox":
                case "System.Web.UI.WebControls.TextBox":
                    return Convert.ToDecimal(ControlType.TextBox);

                case "MIBERA.Controls.CheckBox":
                case "System.Web.UI.WebControls.CheckBox":
                    return Convert.ToDecimal(ControlType.CheckBox);

                case "MIBERA.Controls.RadioButton":
                case "System.Web.UI.WebControls.RadioButton":
                    return Convert.ToDecimal(ControlType.RadioButton);

                case "MIBERA.Controls.HyperLink":
                case "System.Web.UI.WebControls.HyperLink":
                    return Convert.ToDecimal(ControlType.HyperLink);

                case "MIBERA.Controls.LinkButton":
                case "System.Web.UI.WebControls.LinkButton":
                    return Convert.ToDecimal(ControlType.LinkButton);

                case "MIBERA.Controls.ImageButton":
                case "System.Web.UI.WebControls.ImageButton":

                    return Convert.ToDecimal(ControlType.ImageButton);

                case "MIBERA.Controls.DropDownList":
                case "Mibera.Controls.DropDownList":
                case "System.Web.UI.WebControls.DropDownList":
                case "Telerik.Web.UI.RadComboBox":
                    return Convert.ToDecimal(ControlType.DropDownList);
                case "MIBERA..Controls.DataList":
                case "System.Web.UI.WebControls.DataList":
                case "Telerik.Web.UI.RadListBox":
                    return Convert.ToDecimal(ControlType.DataList);

                case "MIBERA.Controls.Panel":
                case "System.Web.UI.WebControls.Panel":
                case "Telerik.Web.UI.RadAjaxPanel":
                    return Convert.ToDecimal(ControlType.Panel);


                case "MIBERA.Controls.ListBox":
                case "System.Web.UI.WebControls.ListBox":

                    return Convert.ToDecimal(ControlType.ListBox);

                case "MIBERA.Controls.RadioButtonList":
                case "System.Web.UI.WebControls.RadioButtonList":

                    return Convert.ToDecimal(ControlType.RadioButtonList);

                case "MIBERA.Controls.CheckBoxList":
                case "System.Web.UI.WebControls.CheckBoxList":

                    return Convert.ToDecimal(ControlType.CheckBoxList);

                case "MIBERA.Controls.DataGrid":
                case "MIBERA.Controls.GridView":
                case "System.Web.UI.WebControls.DataGrid":
                case "System.Web.UI.WebControls.GridView":
                case "Mibera.Controls.GridView":
                    return Convert.ToDecimal(ControlType.DataGrid);

                case "System.Web.UI.WebControls.DataGridColumn":
                    return Convert.ToDecimal(ControlType.DataGridColumn);

                case "MIBERA.Controls.RequiredFieldValidator":
                case "System.Web.UI.WebControls.RequiredFieldValidator":
                    return Convert.ToDecimal(ControlType.RequiredValidator);

                // Only an instance of the plain System.Web.UI.Control class matches here, giving
                // code 30.
                case "System.Web.UI.Control":
                    return Convert.ToDecimal(ControlType.Control);

                // 0 means unknown, and SaveControls neither inserts such a control nor gives its
                // children a real parent id.
                default:
                    return 0;
            }
        }


       
        /// <summary>
        /// Passes the call straight to ControlsAction.DeleteDomainSecurity; no database type is
        /// chosen in this class.
        /// </summary>
        public static void OnSpotSecurityDeleteDomainSecurity(ControlsAction oControlsAction)
        {
            oControlsAction.DeleteDomainSecurity();
        }

        public static void OnSpotSecurityInsertDomainSecurity(ControlsAction oControlsAction)
        {
            oControlsAction.InsertDomainSecurity();
        }

        /// <summary>
        /// Loads the values of a domain for an application through a data reader and turns them
        /// into DOM_VALUES objects with FillList, which also closes the reader. A database type
        /// other than Oracle or MySQL is served by DOM_VALUES_DAL_SQL instead of an empty list.
        /// </summary>
        public static List<DOM_VALUES> OnSpotSecurityGetDomainsValues(int DomainID, int CAM_APP_ID)
        {
            if (JalvoTro.BLL.UtilitiesBLL.CurrentDBType == JalvoTro.BLL.UtilitiesBLL.DBType.Oracle)
            {
                Modules.DAL.DataBase.DOM_VALUES_DAL oDOM_VALUES_DAL = new Modules.DAL.DataBase.DOM_VALUES_DAL();
                return FillList(oDOM_VALUES_DAL.LoadByDomainID(DomainID, CAM_APP_ID));
            }
            else if (JalvoTro.BLL.UtilitiesBLL.CurrentDBType == JalvoTro.BLL.UtilitiesBLL.DBType.MySql)
            {
                Modules.DAL.DataBase.DOM_VALUES_DAL_My_SQL oDOM_VALUES_DAL_My_SQL = new Modules.DAL.DataBase.DOM_VALUES_DAL_My_SQL();
                return FillList(oDOM_VALUES_DAL_My_SQL.LoadByDomainID(DomainID, CAM_APP_ID));
            }
            // Fallback for any remaining database type, using the same reader contract as the two
            // branches above.
            Modules.DAL.DataBase.DOM_VALUES_DAL_SQL oDOM_VALUES_DAL_SQL = new Modules.DAL.DataBase.DOM_VALUES_DAL_SQL();
            return FillList(oDOM_VALUES_DAL_SQL.LoadByDomainID(DomainID, CAM_APP_ID));
        }

        /// <summary>
        /// Sends the group, control, action type, domain, application, CAM_SMU_ID, company,
        /// override flag, creator and creation date held in this instance, and returns the int
        /// result from the data layer. For other database types 0 is returned without any call.
        /// </summary>
        public int OnSpotSecurityInsertControlAction()
        {
            if (UtilitiesBLL.CurrentDBType == UtilitiesBLL.DBType.Oracle)
            {
                Modules.DAL.DataBase.SecurityManager_DAL oSecurityManager_DAL = new Modules.DAL.DataBase.SecurityManager_DAL();
                return oSecurityManager_DAL.OnSpotSecurityInsertControlAction(_CSR_GRP_ID, _CONTROL_ID, _ACTION_TYPE, _CAM_DOM_ID, _CAM_APP_ID, _CAM_SMU_ID, _CRG_COM_ID, _OVERRIDE_BUSINESS_VISIBILTY, _CREATED_BY, _CREATION_DATE);
            }
            else if (UtilitiesBLL.CurrentDBType == UtilitiesBLL.DBType.MySql)
            {
                Modules.DAL.DataBase.SecurityManager_DAL_My_SQL oSecurityManager_DAL_My_SQL = new Modules.DAL.DataBase.SecurityManager_DAL_My_SQL();
                return oSecurityManager_DAL_My_SQL.OnSpotSecurityInsertControlAction(_CSR_GRP_ID, _CONTROL_ID, _ACTION_TYPE, _CAM_DOM_ID, _CAM_APP_ID, _CAM_SMU_ID, _CRG_COM_ID, _OVERRIDE_BUSINESS_VISIBILTY, _CREATED_BY, _CREATION_DATE);
            }
            return 0;
        }

        /// <summary>
        /// Works like the insert, except that _ID selects the row and the modifier fields take the
        /// place of the creator fields. Properties must be set before the call, since only the
        /// private fields are read.
        /// </summary>
        public int OnSpotSecurityUpdateControlAction()
        {
            if (UtilitiesBLL.CurrentDBType == UtilitiesBLL.DBType.Oracle)
            {
                Modules.DAL.DataBase.SecurityManager_DAL oSecurityManager_DAL = new Modules.DAL.DataBase.SecurityManager_DAL();
                return oSecurityManager_DAL.OnSpotSecurityUpdateControlAction(_ID, _CSR_GRP_ID, _CONTROL_ID, _ACTION_TYPE, _CAM_DOM_ID, _CAM_APP_ID, _CAM_SMU_ID, _CRG_COM_ID, _OVERRIDE_BUSINESS_VISIBILTY, _MODIFIED_BY, _MODIFICATION_DATE);
            }
            else if (UtilitiesBLL.CurrentDBType == UtilitiesBLL.DBType.MySql)
            {
                Modules.DAL.DataBase.SecurityManager_DAL_My_SQL oSecurityManager_DAL_My_SQL = new Modules.DAL.DataBase.SecurityManager_DAL_My_SQL();
                return oSecurityManager_DAL_My_SQL.OnSpotSecurityUpdateControlAction(_ID, _CSR_GRP_ID, _CONTROL_ID, _ACTION_TYPE, _CAM_DOM_ID, _CAM_APP_ID, _CAM_SMU_ID, _CRG_COM_ID, _OVERRIDE_BUSINESS_VISIBILTY, _MODIFIED_BY, _MODIFICATION_DATE);
            }
            return 0;
        }

        /// <summary>
        /// Stores a container's sorting order for a form and company from the Form, CONTAINER_CODE,
        /// SORTING_ORDER, CRG_COM_ID, CREATED_BY and CREATION_DATE properties.
        /// </summary>
        public int OnSpotSecurityInsertControlOrder()
        {
            if (UtilitiesBLL.CurrentDBType == UtilitiesBLL.DBType.Oracle)
            {
                Modules.DAL.DataBase.SecurityManager_DAL oSecurityManager_DAL = new Modules.DAL.DataBase.SecurityManager_DAL();
                return oSecurityManager_DAL.OnSpotSecurityInsertControlOrder(_Form, _CONTAINER_CODE, _SORTING_ORDER, _CRG_COM_ID, _CREATED_BY, _CREATION_DATE);
            }
            else if (UtilitiesBLL.CurrentDBType == UtilitiesBLL.DBType.MySql)
            {
                Modules.DAL.DataBase.SecurityManager_DAL_My_SQL oSecurityManager_DAL_My_SQL = new Modules.DAL.DataBase.SecurityManager_DAL_My_SQL();
                return oSecurityManager_DAL_My_SQL.OnSpotSecurityInsertControlOrder(_Form, _CONTAINER_CODE, _SORTING_ORDER, _CRG_COM_ID, _CREATED_BY, _CREATION_DATE);
            }
            return 0;
        }

        /// <summary>
        /// Sends the same fields as the order insert plus MODIFIED_BY and MODIFICATION_DATE, so the
        /// creator fields must also hold their values when updating.
        /// </summary>
        public int OnSpotSecurityUpdateControlOrder()
        {
            if (UtilitiesBLL.CurrentDBType == UtilitiesBLL.DBType.Oracle)
            {
                Modules.DAL.DataBase.SecurityManager_DAL oSecurityManager_DAL = new Modules.DAL.DataBase.SecurityManager_DAL();
                return oSecurityManager_DAL.OnSpotSecurityUpdateControlOrder(_Form, _CONTAINER_CODE, _SORTING_ORDER, _CRG_COM_ID, _CREATED_BY, _CREATION_DATE, _MODIFIED_BY, _MODIFICATION_DATE);
            }
            else if (UtilitiesBLL.CurrentDBType == UtilitiesBLL.DBType.MySql)
            {
                Modules.DAL.DataBase.SecurityManager_DAL_My_SQL oSecurityManager_DAL_My_SQL = new Modules.DAL.DataBase.SecurityManager_DAL_My_SQL();
                return oSecurityManager_DAL_My_SQL.OnSpotSecurityUpdateControlOrder(_Form, _CONTAINER_CODE, _SORTING_ORDER, _CRG_COM_ID, _CREATED_BY, _CREATION_DATE, _MODIFIED_BY, _MODIFICATION_DATE);
            }
            return 0;
        }

        /// <summary>
        /// Uses only its two parameters; the instance's Control_Code and Form properties are not
        /// read.
        /// </summary>
        public int OnSpotSecurityInsertControls(string Control_Code, string Form)
        {
            if (UtilitiesBLL.CurrentDBType == UtilitiesBLL.DBType.Oracle)
            {
                Modules.DAL.DataBase.SecurityManager_DAL oSecurityManager_DAL = new Modules.DAL.DataBase.SecurityManager_DAL();
                return oSecurityManager_DAL.OnSpotSecurityInsertControls(Control_Code, Form);
            }
            else if (UtilitiesBLL.CurrentDBType == UtilitiesBLL.DBType.MySql)
            {
                Modules.DAL.DataBase.SecurityManager_DAL_My_SQL oSecurityManager_DAL_My_SQL = new Modules.DAL.DataBase.SecurityManager_DAL_My_SQL();
                return oSecurityManager_DAL_My_SQL.OnSpotSecurityInsertControls(Control_Code, Form);
            }
            return 0;
        }


        /// <summary>
        /// The reset is keyed only by this instance's CRG_COM_ID and Form.
        /// </summary>
        public int OnSpotSecurityResetControlOrder()
        {
            if (UtilitiesBLL.CurrentDBType == UtilitiesBLL.DBType.Oracle)
            {
                Modules.DAL.DataBase.SecurityManager_DAL oSecurityManager_DAL = new Modules.DAL.DataBase.SecurityManager_DAL();
                return oSecurityManager_DAL.OnSpotSecurityResetControlOrder(_CRG_COM_ID, _Form);
            }
            else if (UtilitiesBLL.CurrentDBType == UtilitiesBLL.DBType.MySql)
            {
                Modules.DAL.DataBase.SecurityManager_DAL_My_SQL oSecurityManager_DAL_My_SQL = new Modules.DAL.DataBase.SecurityManager_DAL_My_SQL();
                return oSecurityManager_DAL_My_SQL.OnSpotSecurityResetControlOrder(_CRG_COM_ID, _Form);
            }
            return 0;
        }

        /// <summary>
        /// The delete is keyed only by this instance's CONTROL_ID and CSR_GRP_ID.
        /// </summary>
        public int OnSpotSecurityDeleteControlAction()
        {
            if (UtilitiesBLL.CurrentDBType == UtilitiesBLL.DBType.Oracle)
            {
                Modules.DAL.DataBase.SecurityManager_DAL oSecurityManager_DAL = new Modules.DAL.DataBase.SecurityManager_DAL();
                return oSecurityManager_DAL.OnSpotSecurityDeleteControlAction(_CONTROL_ID, _CSR_GRP_ID);
            }
            else if (UtilitiesBLL.CurrentDBType == UtilitiesBLL.DBType.MySql)
            {
                Modules.DAL.DataBase.SecurityManager_DAL_My_SQL oSecurityManager_DAL_My_SQL = new Modules.DAL.DataBase.SecurityManager_DAL_My_SQL();
                return oSecurityManager_DAL_My_SQL.OnSpotSecurityDeleteControlAction(_CONTROL_ID, _CSR_GRP_ID);
            }
            return 0;
        }

        /// <summary>
        /// Same query as GetDomainValuesByIdNew, mapped to ListingData with NAME as Text and VALUE
        /// as Value, both as strings, so null cells become empty strings.
        /// </summary>
        public static List<ListingData> OnSpotSecurityGetDomainValuesByIdNew(int ID, int ControlID, string USERNAME, int CompanyID, int appID)
        {
            if (UtilitiesBLL.CurrentDBType == UtilitiesBLL.DBType.Oracle)
            {
                Modules.DAL.DataBase.SecurityManager_DAL oSecurityManager_DAL = new Modules.DAL.DataBase.SecurityManager_DAL();
                List<ListingData> lstData = new List<ListingData>();
                foreach (DataRow dr in oSecurityManager_DAL.GetDomainValuesByIdNew(ID, ControlID, USERNAME, CompanyID, appID).Tables[0].Rows)
                {
                    ListingData oData = new ListingData();
                    oData.Text = dr["NAME"].ToString();
                    oData.Value = dr["VALUE"].ToString();
                    lstData.Add(oData);
                }
                return lstData;
            }
            else if (UtilitiesBLL.CurrentDBType == UtilitiesBLL.DBType.MySql)
            {
                Modules.DAL.DataBase.SecurityManager_DAL_My_SQL oSecurityManager_DAL_My_SQL = new Modules.DAL.DataBase.SecurityManager_DAL_My_SQL();
                List<ListingData> lstData = new List<ListingData>();
                foreach (DataRow dr in oSecurityManager_DAL_My_SQL.GetDomainValuesByIdNew(ID, ControlID, USERNAME, CompanyID, appID).Tables[0].Rows)
                {
                    ListingData oData = new ListingData();
                    oData.Text = dr["NAME"].ToString();
                    oData.Value = dr["VALUE"].ToString();
                    lstData.Add(oData);
                }
                return lstData;
            }
            return new List<ListingData>();
        }

        /// <summary>
        /// Builds one ControlActionData per action row stored for a control, carrying the action
        /// type, override flag and group.
        /// </summary>
        public static List<ControlActionData> OnSpotSecurityGetActionByID(int ControlID)
        {
            if (UtilitiesBLL.CurrentDBType == UtilitiesBLL.DBType.Oracle)
            {
                Modules.DAL.DataBase.SecurityManager_DAL oSecurityManager_DAL = new Modules.DAL.DataBase.SecurityManager_DAL();
                List<ControlActionData> lstAction = new List<ControlActionData>();
                foreach (DataRow dr in oSecurityManager_DAL.OnSpotSecurityGetActionByID(ControlID).Tables[0].Rows)
                {
                    ControlActionData oAction = new ControlActionData();
                    // ACTION_TYPE, OVERRIDE_BUSINESS_VISIBILITY and GROUP_ID are parsed from text.
                    // A null or non-numeric cell makes int.Parse throw, and then no list is
                    // returned.
                    oAction.ACTION_TYPE = int.Parse(dr["ACTION_TYPE"].ToString());
                    oAction.OVERRIDE_BUSINESS_VISIBILTY = int.Parse(dr["OVERRIDE_BUSINESS_VISIBILITY"].ToString());
                    oAction.GROUP_ID = int.Parse(dr["GROUP_ID"].ToString());
                    lstAction.Add(oAction);
                }
                return lstAction;
            }
            else if (UtilitiesBLL.CurrentDBType == UtilitiesBLL.DBType.MySql)
            {
                Modules.DAL.DataBase.SecurityManager_DAL_My_SQL oSecurityManager_DAL_My_SQL = new Modules.DAL.DataBase.SecurityManager_DAL_My_SQL();
                List<ControlActionData> lstAction = new List<ControlActionData>();
                foreach (DataRow dr in oSecurityManager_DAL_My_SQL.OnSpotSecurityGetActionByID(ControlID).Tables[0].Rows)
                {
                    ControlActionData oAction = new ControlActionData();
                    oAction.ACTION_TYPE = int.Parse(dr["ACTION_TYPE"].ToString());
                    oAction.OVERRIDE_BUSINESS_VISIBILTY = int.Parse(dr["OVERRIDE_BUSINESS_VISIBILITY"].ToString());
                    oAction.GROUP_ID = int.Parse(dr["GROUP_ID"].ToString());
                    lstAction.Add(oAction);
                }
                return lstAction;
            }
            return new List<ControlActionData>();
        }

        /// <summary>
        /// Pairs each stored CONTROL_ID name with its numeric row ID for the form.
        /// </summary>
        public static List<ControlsData> OnSpotSecurityGetFormControlsByFormCode(string FormCode)
        {
            if (UtilitiesBLL.CurrentDBType == UtilitiesBLL.DBType.Oracle)
            {
                Modules.DAL.DataBase.SecurityManager_DAL oSecurityManager_DAL = new Modules.DAL.DataBase.SecurityManager_DAL();
                List<ControlsData> lstControls = new List<ControlsData>();
                foreach (DataRow dr in oSecurityManager_DAL.GetFormControlsByFormCode(FormCode).Tables[0].Rows)
                {
                    ControlsData oControls = new ControlsData();
                    oControls.Control_ID = dr["CONTROL_ID"].ToString();
                    // int.Parse throws if an ID cell is null or larger than Int32.MaxValue, though
                    // the same column is read as decimal elsewhere in this class.
                    oControls.ID = int.Parse(dr["ID"].ToString());
                    lstControls.Add(oControls);
                }
                return lstControls;
            }
            else if (UtilitiesBLL.CurrentDBType == UtilitiesBLL.DBType.MySql)
            {
                Modules.DAL.DataBase.SecurityManager_DAL_My_SQL oSecurityManager_DAL_My_SQL = new Modules.DAL.DataBase.SecurityManager_DAL_My_SQL();
                List<ControlsData> lstControls = new List<ControlsData>();
                foreach (DataRow dr in oSecurityManager_DAL_My_SQL.GetFormControlsByFormCode(FormCode).Tables[0].Rows)
                {
                    ControlsData oControls = new ControlsData();
                    oControls.Control_ID = dr["CONTROL_ID"].ToString();
                    oControls.ID = int.Parse(dr["ID"].ToString());
                    lstControls.Add(oControls);
                }
                return lstControls;
            }
            return new List<ControlsData>();
        }


        /// <summary>
        /// Returns container codes with their sorting orders as stored strings, with no parsing, so
        /// null cells become empty strings.
        /// </summary>
        public static List<ControlsorderData> OnSpotSecurityGetControlsOrder(string CAM_FORM_CODE, int CRG_COM_ID)
        {
            if (UtilitiesBLL.CurrentDBType == UtilitiesBLL.DBType.Oracle)
            {
                Modules.DAL.DataBase.SecurityManager_DAL oSecurityManager_DAL = new Modules.DAL.DataBase.SecurityManager_DAL();
                List<ControlsorderData> lstControls = new List<ControlsorderData>();
                foreach (DataRow dr in oSecurityManager_DAL.OnSpotSecurityGetControlsOrder(CAM_FORM_CODE, CRG_COM_ID).Tables[0].Rows)
                {
                    ControlsorderData oControls = new ControlsorderData();
                    oControls.CONTAINER_CODE = dr["CONTAINER_CODE"].ToString();
                    oControls.SORTING_ORDER = dr["SORTING_ORDER"].ToString();
                    lstControls.Add(oControls);
                }
                return lstControls;
            }
            else if (UtilitiesBLL.CurrentDBType == UtilitiesBLL.DBType.MySql)
            {
                Modules.DAL.DataBase.SecurityManager_DAL_My_SQL oSecurityManager_DAL_My_SQL = new Modules.DAL.DataBase.SecurityManager_DAL_My_SQL();
                List<ControlsorderData> lstControls = new List<ControlsorderData>();
                foreach (DataRow dr in oSecurityManager_DAL_My_SQL.OnSpotSecurityGetControlsOrder(CAM_FORM_CODE, CRG_COM_ID).Tables[0].Rows)
                {
                    ControlsorderData oControls = new ControlsorderData();
                    oControls.CONTAINER_CODE = dr["CONTAINER_CODE"].ToString();
                    oControls.SORTING_ORDER = dr["SORTING_ORDER"].ToString();
                    lstControls.Add(oControls);
                }
                return lstControls;
            }
            return new List<ControlsorderData>();
        }


        /// <summary>
        /// Lists a company's groups with ID as Value and NAME as Text, both as strings.
        /// </summary>
        public static List<ListingData> OnSpotSecurityGetAllGroups(int CRG_COM_ID)
        {
            if (UtilitiesBLL.CurrentDBType == UtilitiesBLL.DBType.Oracle)
            {
                Modules.DAL.DataBase.SecurityManager_DAL oSecurityManager_DAL = new Modules.DAL.DataBase.SecurityManager_DAL();
                List<ListingData> lstControls = new List<ListingData>();
                foreach (DataRow dr in oSecurityManager_DAL.OnSpotSecurityGetAllGroups(CRG_COM_ID).Tables[0].Rows)
                {
                    ListingData oControls = new ListingData();
                    oControls.Value = dr["ID"].ToString();
                    oControls.Text = dr["NAME"].ToString();
                    lstControls.Add(oControls);
                }
                return lstControls;
            }
            else if (UtilitiesBLL.CurrentDBType == UtilitiesBLL.DBType.MySql)
            {
                Modules.DAL.DataBase.SecurityManager_DAL_My_SQL oSecurityManager_DAL_My_SQL = new Modules.DAL.DataBase.SecurityManager_DAL_My_SQL();
                List<ListingData> lstControls = new List<ListingData>();
                foreach (DataRow dr in oSecurityManager_DAL_My_SQL.OnSpotSecurityGetAllGroups(CRG_COM_ID).Tables[0].Rows)
                {
                    ListingData oControls = new ListingData();
                    oControls.Value = dr["ID"].ToString();
                    oControls.Text = dr["NAME"].ToString();
                    lstControls.Add(oControls);
                }
                return lstControls;
            }
            return new List<ListingData>();
        }


        /// <summary>
        /// Value comes from NOT_ALLOWED_VALUE and Text from DOMAIN_VALUE_NAME; the allowed-values
        /// method below reads VALUE instead.
        /// </summary>
        public static List<ListingData> OnSpotSecurityGetNotAllowedDomainValues(int CSR_CONTROL_ID, int CSR_GRP_ID, int CAM_DOM_ID)
        {
            if (UtilitiesBLL.CurrentDBType == UtilitiesBLL.DBType.Oracle)
            {
                Modules.DAL.DataBase.SecurityManager_DAL oSecurityManager_DAL = new Modules.DAL.DataBase.SecurityManager_DAL();
                List<ListingData> lstControls = new List<ListingData>();
                foreach (DataRow dr in oSecurityManager_DAL.OnSpotSecurityGetNotAllowedDomainValues(CSR_CONTROL_ID, CSR_GRP_ID, CAM_DOM_ID).Tables[0].Rows)
                {
                    ListingData oControls = new ListingData();
                    oControls.Value = dr["NOT_ALLOWED_VALUE"].ToString();
                    oControls.Text = dr["DOMAIN_VALUE_NAME"].ToString();
                    lstControls.Add(oControls);
                }
                return lstControls;
            }
            else if (UtilitiesBLL.CurrentDBType == UtilitiesBLL.DBType.MySql)
            {
                Modules.DAL.DataBase.SecurityManager_DAL_My_SQL oSecurityManager_DAL_My_SQL = new Modules.DAL.DataBase.SecurityManager_DAL_My_SQL();
                List<ListingData> lstControls = new List<ListingData>();
                foreach (DataRow dr in oSecurityManager_DAL_My_SQL.OnSpotSecurityGetNotAllowedDomainValues(CSR_CONTROL_ID, CSR_GRP_ID, CAM_DOM_ID).Tables[0].Rows)
                {
                    ListingData oControls = new ListingData();
                    oControls.Value = dr["NOT_ALLOWED_VALUE"].ToString();
                    oControls.Text = dr["DOMAIN_VALUE_NAME"].ToString();
                    lstControls.Add(oControls);
                }
                return lstControls;
            }
            return new List<ListingData>();
        }


        /// <summary>
        /// Same shape as the not-allowed list, with Value taken from the VALUE column.
        /// </summary>
        public static List<ListingData> OnSpotSecurityGetAllowedDomainValues(int CSR_CONTROL_ID, int CSR_GRP_ID, int CAM_DOM_ID)
        {
            if (UtilitiesBLL.CurrentDBType == UtilitiesBLL.DBType.Oracle)
            {
                Modules.DAL.DataBase.SecurityManager_DAL oSecurityManager_DAL = new Modules.DAL.DataBase.SecurityManager_DAL();
                List<ListingData> lstControls = new List<ListingData>();
                foreach (DataRow dr in oSecurityManager_DAL.OnSpotSecurityGetAllowedDomainValues(CSR_CONTROL_ID, CSR_GRP_ID, CAM_DOM_ID).Tables[0].Rows)
                {
                    ListingData oControls = new ListingData();
                    oControls.Value = dr["VALUE"].ToString();
                    oControls.Text = dr["DOMAIN_VALUE_NAME"].ToString();
                    lstControls.Add(oControls);
                }
                return lstControls;
            }
            else if (UtilitiesBLL.CurrentDBType == UtilitiesBLL.DBType.MySql)
            {
                Modules.DAL.DataBase.SecurityManager_DAL_My_SQL oSecurityManager_DAL_My_SQL = new Modules.DAL.DataBase.SecurityManager_DAL_My_SQL();
                List<ListingData> lstControls = new List<ListingData>();
                foreach (DataRow dr in oSecurityManager_DAL_My_SQL.OnSpotSecurityGetAllowedDomainValues(CSR_CONTROL_ID, CSR_GRP_ID, CAM_DOM_ID).Tables[0].Rows)
                {
                    ListingData oControls = new ListingData();
                    oControls.Value = dr["VALUE"].ToString();
                    oControls.Text = dr["DOMAIN_VALUE_NAME"].ToString();
                    lstControls.Add(oControls);
                }
                return lstControls;
            }
            return new List<ListingData>();
        }

        /// <summary>
        /// Builds the actions stored for a group on a form, parsing ID, ACTION_TYPE and the
        /// override flag as integers per row, so a null in any of them throws.
        /// </summary>
        public static List<ControlActionData> OnSpotSecurityGetControlActionsByFrmCode(int CRG_COM_ID, int CSR_GRP_ID,string Form)
        {
            if (UtilitiesBLL.CurrentDBType == UtilitiesBLL.DBType.Oracle)
            {
                Modules.DAL.DataBase.SecurityManager_DAL oSecurityManager_DAL = new Modules.DAL.DataBase.SecurityManager_DAL();
                List<ControlActionData> lstControls = new List<ControlActionData>();
                foreach (DataRow dr in oSecurityManager_DAL.OnSpotSecurityGetControlActionsByFrmCode(CRG_COM_ID, CSR_GRP_ID, Form).Tables[0].Rows)
                {
                    ControlActionData oControls = new ControlActionData();
                    oControls.ID = int.Parse(dr["ID"].ToString());
                    oControls.NAME = dr["NAME"].ToString();
                    oControls.ACTION_TYPE = int.Parse(dr["ACTION_TYPE"].ToString());
                    oControls.OVERRIDE_BUSINESS_VISIBILTY = int.Parse(dr["OVERRIDE_BUSINESS_VISIBILITY"].ToString());
                    // A null CAM_DOM_ID reads as an empty string, so the property is set only when
                    // a value exists and otherwise keeps ControlActionData's default.
                    if (!string.IsNullOrEmpty(dr["CAM_DOM_ID"].ToString()))
                    {
                        oControls.CAM_DOM_ID = dr["CAM_DOM_ID"].ToString();
                    }
                    lstControls.Add(oControls);
                }
                return lstControls;
            }
            else if (UtilitiesBLL.CurrentDBType == UtilitiesBLL.DBType.MySql)
            {
                Modules.DAL.DataBase.SecurityManager_DAL_My_SQL oSecurityManager_DAL_My_SQL = new Modules.DAL.DataBase.SecurityManager_DAL_My_SQL();
                List<ControlActionData> lstControls = new List<ControlActionData>();
                foreach (DataRow dr in oSecurityManager_DAL_My_SQL.OnSpotSecurityGetControlActionsByFrmCode(CRG_COM_ID, CSR_GRP_ID, Form).Tables[0].Rows)
                {
                    ControlActionData oControls = new ControlActionData();
                    oControls.ID = int.Parse(dr["ID"].ToString());
                    oControls.NAME = dr["NAME"].ToString();
                    oControls.ACTION_TYPE = int.Parse(dr["ACTION_TYPE"].ToString());
                    oControls.OVERRIDE_BUSINESS_VISIBILTY = int.Parse(dr["OVERRIDE_BUSINESS_VISIBILITY"].ToString());
                    if (!string.IsNullOrEmpty(dr["CAM_DOM_ID"].ToString()))
                    {
                        oControls.CAM_DOM_ID = dr["CAM_DOM_ID"].ToString();
                    }
                    lstControls.Add(oControls);
                }
                return lstControls;
            }
            return new List<ControlActionData>();
        }

        /// <summary>
        /// Reads every record from the reader into a DOM_VALUES, then closes and disposes the
        /// reader, so the caller must not use the reader afterwards.
        /// </summary>
        public static List<DOM_VALUES> FillList(IDataReader _dtrDataReader)
        {
            List<DOM_VALUES> lstDOM_VALUES = new List<DOM_VALUES>();
            lstDOM_VALUES.Clear();
            while (_dtrDataReader.Read())
            {
                // VALUE, DOMAIN_ORDER, CAM_DOM_ID and CAM_APP_ID go through Convert.ToInt32, which
                // throws on DBNull, so these columns must be non-null.
                int _VALUE = Convert.ToInt32(_dtrDataReader["VALUE"]);
                string _NAME = _dtrDataReader["NAME"].ToString();
                // NAME2 and SHORT_NAME become empty strings when null. NAME uses ToString, which
                // also gives an empty string for DBNull.
                string _NAME2 = _dtrDataReader["NAME2"] != System.DBNull.Value ? _dtrDataReader["NAME2"].ToString() : string.Empty;
                int _DOMAIN_ORDER = Convert.ToInt32(_dtrDataReader["DOMAIN_ORDER"]);
                int _CAM_DOM_ID = Convert.ToInt32(_dtrDataReader["CAM_DOM_ID"]);
                int _CAM_APP_ID = Convert.ToInt32(_dtrDataReader["CAM_APP_ID"]);
                string _SHORT_NAME = _dtrDataReader["SHORT_NAME"] != System.DBNull.Value ? _dtrDataReader["SHORT_NAME"].ToString() : string.Empty;
                int? _CRG_COM_ID;
                // CRG_COM_ID is the only nullable value: DBNull becomes null rather than 0.
                if (_dtrDataReader["CRG_COM_ID"] != System.DBNull.Value)
                {
                    _CRG_COM_ID = Convert.ToInt32(_dtrDataReader["CRG_COM_ID"]);
                }
                else
                {
                    _CRG_COM_ID = null;
                }
                lstDOM_VALUES.Add(new DOM_VALUES(_VALUE, _NAME, _NAME2, _DOMAIN_ORDER, _CAM_DOM_ID, _CAM_APP_ID, _SHORT_NAME, _CRG_COM_ID));
            }
            _dtrDataReader.Close();
            _dtrDataReader.Dispose();
            return lstDOM_VALUES;
        }

        #region Variables
        /// <summary>
        /// Backing fields of the public properties, read directly by the instance OnSpotSecurity
        /// methods.
        /// </summary>
        private int _ID;
        private string _Form;
        private string _Control_Code;
        private string _CONTAINER_CODE;
        private string _SORTING_ORDER;

        private int _CONTROL_ID;
        private int _ACTION_TYPE;
        private int _CAM_DOM_ID;
        private int _CAM_APP_ID;
        private int _CAM_SMU_ID;
        private int _NOT_ALLOWED_VALUE;
        private int _CRG_COM_ID;
        private int _OVERRIDE_BUSINESS_VISIBILTY;
        private string _CREATED_BY;
        private DateTime _CREATION_DATE;
        private string _MODIFIED_BY;
        private DateTime _MODIFICATION_DATE;

        private int _CSR_GRP_ID;
        #endregion

        #region enum

        /// <summary>
        /// Numeric codes for kinds of control. GetControlType converts a member with
        /// Convert.ToDecimal, so a Button is passed to InsertControls as 1 and a grid column as 16,
        /// and renumbering a member changes the code that new rows record.
        /// </summary>
        private enum ControlType
        {
            Button = 1,
            Label = 2,
            TextBox = 3,
            CheckBox = 4,
            RadioButton = 5,
            HyperLink = 6,
            LinkButton = 7,
            ImageButton = 8,
            DropDownList = 9,
            DataList = 10,
            Panel = 11,
            ListBox = 12,
            RadioButtonList = 13,
            CheckBoxList = 14,
            DataGrid = 15,
            DataGridColumn = 16,
            UserControl = 17,
            TreeView = 18,
            Calendar = 19,
            Menu = 20,
            ToolTip = 21,
            Splitter = 22,
            Pane = 23,
            ToolBar = 24,
            SplitBar = 25,
            RequiredValidator = 26,
            RadMenuItem = 27,
            Control = 30,

        }
        #endregion

    }
}
