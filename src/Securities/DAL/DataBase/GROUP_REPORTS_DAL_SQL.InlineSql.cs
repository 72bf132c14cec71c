/*
 * Runs SQL Server commands on SEC_GROUP_REPORTS for one row keyed by ID, with the same signatures
 * as the Oracle class except that Insert takes no creator name. Each method creates a connection
 * from DBConnectionBLL.CoreConnectionSQL in a using block, adds its parameters, and opens the
 * connection just before it executes. The server generates the key on insert, and Load returns
 * values through ref arguments.
 */
using System;
 using System.Data;
 using System.Data.SqlClient;
 using JalvoTro.BLL;

namespace Securities.DAL.DataBase
{
	public class GROUP_REPORTS_DAL_SQL
	{
		#region Constructors

		public GROUP_REPORTS_DAL_SQL()
		{
		}

		#endregion		

		#region Public Methods
		public int Insert(int ID, int CSR_GRP_ID, string CAM_RPT_CODE, System.Nullable<int> CRG_COM_ID)
		{
			using (SqlConnection SQLConn = DBConnectionBLL.CoreConnectionSQL)
			{
                // ID is left out of the column list, so the server supplies it. SELECT
                // SCOPE_IDENTITY() in the same batch returns the identity value this insert
                // produced.
                String sql =
                @"
                INSERT INTO 

                SEC_GROUP_REPORTS   (CSR_GRP_ID, CAM_RPT_CODE, CRG_COM_ID) 
                VALUES              (@CSR_GRP_ID, @CAM_RPT_CODE, @CRG_COM_ID)
                    
                SELECT SCOPE_IDENTITY()
                ";
				
                SqlCommand SQLCmdIns = new SqlCommand(sql, SQLConn);

                SQLCmdIns.Parameters.Add("@ID", SqlDbType.Int).Direction = ParameterDirection.Output;
				SQLCmdIns.Parameters.Add("@CSR_GRP_ID", SqlDbType.Int).Value = CSR_GRP_ID;
				SQLCmdIns.Parameters.Add("@CAM_RPT_CODE", SqlDbType.VarChar).Value = CAM_RPT_CODE;
				// A null int? boxes to null, so ?? substitutes DBNull.Value and the column gets
				// SQL NULL; e.g. null sends NULL, and 4 sends 4.
				SQLCmdIns.Parameters.Add("@CRG_COM_ID", SqlDbType.Int).Value = (object)CRG_COM_ID ?? DBNull.Value;
               		
				SQLConn.Open();

                // ExecuteScalar returns the first column of the first row, here the SCOPE_IDENTITY
                // value. That value comes back as a decimal, so it is converted to int.
                ID = Convert.ToInt32(SQLCmdIns.ExecuteScalar());
                return ID;
			}

		}

		public void Update(int ID, int CSR_GRP_ID, string CAM_RPT_CODE, System.Nullable<int> CRG_COM_ID)
		{
			using (SqlConnection SQLConn = DBConnectionBLL.CoreConnectionSQL)
			{
				String sql = @"UPDATE SEC_GROUP_REPORTS SET CSR_GRP_ID = @CSR_GRP_ID, CAM_RPT_CODE = @CAM_RPT_CODE, CRG_COM_ID = @CRG_COM_ID WHERE ID = @ID";
				
				SqlCommand SQLCmdUpd = new SqlCommand(sql, SQLConn);

				SQLCmdUpd.Parameters.Add("@ID", SqlDbType.Int).Value = ID;
				SQLCmdUpd.Parameters.Add("@CSR_GRP_ID", SqlDbType.Int).Value = CSR_GRP_ID;
				SQLCmdUpd.Parameters.Add("@CAM_RPT_CODE", SqlDbType.VarChar).Value = CAM_RPT_CODE;
				// This uses the same null-to-DBNull substitution as Insert, so clearing the
				// company id stores NULL.
				SQLCmdUpd.Parameters.Add("@CRG_COM_ID", SqlDbType.Int).Value = (object)CRG_COM_ID ?? DBNull.Value;

				SQLConn.Open();

                SQLCmdUpd.ExecuteNonQuery();
			}
			
		}

		public void Delete(int ID)
		{
			using (SqlConnection SQLConn = DBConnectionBLL.CoreConnectionSQL)
			{
				String sql = @"DELETE FROM SEC_GROUP_REPORTS WHERE ID = @ID";
				
				SqlCommand SQLCmdDel = new SqlCommand(sql, SQLConn);

				SQLCmdDel.Parameters.Add("@ID", SqlDbType.Int).Value = ID;

				SQLConn.Open();

                SQLCmdDel.ExecuteNonQuery();
			}
			
		}

		public void Load(ref int ID, ref int CSR_GRP_ID, ref string CAM_RPT_CODE, ref System.Nullable<int> CRG_COM_ID)
		{
			using (SqlConnection SQLConn = DBConnectionBLL.CoreConnectionSQL)
			{
				String sql = @"SELECT * FROM SEC_GROUP_REPORTS WHERE ID = @ID";

                SqlCommand SQLCmdSel = new SqlCommand(sql, SQLConn);
    			
				SQLCmdSel.Parameters.Add("@ID", SqlDbType.Int).Value = ID;

				SQLConn.Open();
                SqlDataReader SQLReader = SQLCmdSel.ExecuteReader();

				// Reading stops after the first row; if nothing matches, the ref arguments are
				// left unchanged.
				while (SQLReader.Read())
				{
					ID = Convert.ToInt32(SQLReader["ID"]);
					CSR_GRP_ID = Convert.ToInt32(SQLReader["CSR_GRP_ID"]);
					CAM_RPT_CODE = Convert.ToString(SQLReader["CAM_RPT_CODE"]);
					// A NULL or a stored 0 both come back as null, the same mapping the Oracle
					// class uses.
					CRG_COM_ID = SQLReader["CRG_COM_ID"] == DBNull.Value || Convert.ToInt32(SQLReader["CRG_COM_ID"]) == 0 ? (int?)null : Convert.ToInt32(SQLReader["CRG_COM_ID"]);
					return; // because we expect one record only
					
				 }

			}
		}
		#endregion
	}
}
