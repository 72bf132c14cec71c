/*
 * Runs Oracle commands on the SEC_GROUP_REPORTS table for one row keyed by ID. Each method gets a
 * connection from DBConnectionBLL.CoreConnection inside a using block, so the connection is
 * disposed when the method leaves. Parameters are bound by name. Insert takes its key from a
 * sequence and returns it, and Load hands values back through ref arguments.
 */
using System;
 using Oracle.DataAccess.Client;
 using JalvoTro.BLL;

namespace Securities.DAL.DataBase
{
	public class GROUP_REPORTS_DAL
	{
		#region Constructors

		public GROUP_REPORTS_DAL()
		{
		}

		#endregion		

		#region Public Methods
		public int Insert(int ID, int CSR_GRP_ID, string CAM_RPT_CODE, System.Nullable<int> CRG_COM_ID, string createdBy)
		{
			using (OracleConnection Conn = DBConnectionBLL.CoreConnection)
			{
				Conn.Open();
				string sql = @"INSERT INTO SEC_GROUP_REPORTS (ID, CSR_GRP_ID, CAM_RPT_CODE, CRG_COM_ID, CRG_RepMenu, CREATED_BY,CREATED_DATE) VALUES (:ID, :CSR_GRP_ID, :CAM_RPT_CODE, :CRG_COM_ID, :CRG_RepMenu, :CREATED_BY, :CREATED_DATE)";
				OracleCommand cmd = new OracleCommand(sql, Conn);

				// Binding by name matches parameters to placeholders by their names instead of the
				// order in which they were added.
				cmd.BindByName = true;

				// The key comes from SEC_GROUP_REPORTS_SEQ; the ID argument is not used for it.
				cmd.Parameters.Add(":ID", SequenceBLL.GetNextSeqFactValue("SEC_GROUP_REPORTS_SEQ"));
				cmd.Parameters.Add(":CSR_GRP_ID", OracleDbType.Int32).Value = CSR_GRP_ID;
				cmd.Parameters.Add(":CAM_RPT_CODE", OracleDbType.Varchar2).Value = CAM_RPT_CODE;
				cmd.Parameters.Add(":CRG_COM_ID", OracleDbType.Int32).Value = CRG_COM_ID;
                // Every row inserted here gets "F" in CRG_RepMenu, whatever the caller holds.
                cmd.Parameters.Add(":CRG_RepMenu", OracleDbType.Varchar2).Value = "F";
                cmd.Parameters.Add(":CREATED_BY", OracleDbType.Varchar2).Value = createdBy;
                // This is the local time of the machine running this code.
                cmd.Parameters.Add(":CREATED_DATE", OracleDbType.Date).Value = DateTime.Now;
               
				cmd.ExecuteNonQuery();
                // After the insert, the sequence's current value is read and returned as the new
                // row's id.
                ID = SequenceBLL.GetCurrentSeqFactValue("SEC_GROUP_REPORTS_SEQ");
                return ID;
			}
			
		}

		public void Update(int ID, int CSR_GRP_ID, string CAM_RPT_CODE, System.Nullable<int> CRG_COM_ID)
		{
			using (OracleConnection Conn = DBConnectionBLL.CoreConnection)
			{
				Conn.Open();
				string sql = @"UPDATE SEC_GROUP_REPORTS SET CSR_GRP_ID = :CSR_GRP_ID, CAM_RPT_CODE = :CAM_RPT_CODE, CRG_COM_ID = :CRG_COM_ID WHERE ID = :ID";
				OracleCommand cmd = new OracleCommand(sql, Conn);

				// This is required here: :ID is added first but appears last in the statement, so
				// binding by position would put the values in the wrong places.
				cmd.BindByName = true;

				cmd.Parameters.Add(":ID", OracleDbType.Int32).Value = ID;
				cmd.Parameters.Add(":CSR_GRP_ID", OracleDbType.Int32).Value = CSR_GRP_ID;
				cmd.Parameters.Add(":CAM_RPT_CODE", OracleDbType.Varchar2).Value = CAM_RPT_CODE;
				cmd.Parameters.Add(":CRG_COM_ID", OracleDbType.Int32).Value = CRG_COM_ID;


				cmd.ExecuteNonQuery();
			}
			
		}

		public void Delete(int ID)
		{
			using (OracleConnection Conn = DBConnectionBLL.CoreConnection)
			{
				Conn.Open();
				string sql = @"DELETE FROM SEC_GROUP_REPORTS WHERE ID = :ID";
				OracleCommand cmd = new OracleCommand(sql, Conn);

				cmd.BindByName = true;

				cmd.Parameters.Add(":ID", OracleDbType.Int32).Value = ID;

				cmd.ExecuteNonQuery();
			}
			
		}

		public void Load(ref int ID, ref int CSR_GRP_ID, ref string CAM_RPT_CODE, ref System.Nullable<int> CRG_COM_ID)
		{
			using (OracleConnection Conn = DBConnectionBLL.CoreConnection)
			{
				Conn.Open();
				string sql = @"SELECT * FROM SEC_GROUP_REPORTS WHERE ID = :ID";
				OracleCommand OraCmdSel= new OracleCommand(sql, Conn);

    			OraCmdSel.BindByName = true;

				OraCmdSel.Parameters.Add(":ID", OracleDbType.Int32).Value = ID;
				

				OracleDataReader OraReader = OraCmdSel.ExecuteReader();
				// Only the first row is read, because the return leaves the loop at once; if there
				// is no row, the ref arguments stay as passed.
				while (OraReader.Read())
				{
					ID = Convert.ToInt32(OraReader["ID"]);
					CSR_GRP_ID = Convert.ToInt32(OraReader["CSR_GRP_ID"]);
					CAM_RPT_CODE = Convert.ToString(OraReader["CAM_RPT_CODE"]);
					// NULL and 0 both become null: a stored 0 gives CRG_COM_ID = null, and a
					// stored 7 gives 7.
					CRG_COM_ID = OraReader["CRG_COM_ID"] == DBNull.Value || Convert.ToInt32(OraReader["CRG_COM_ID"]) == 0 ? (int?)null : Convert.ToInt32(OraReader["CRG_COM_ID"]);
					return; // because we expect one record only
				 }

			}
		}
		#endregion
	}
}
