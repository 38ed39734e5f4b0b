using System.Data;
using FirebirdSql.Data.FirebirdClient;

namespace ChurchManager
{
    /// <summary>
    /// The online server's connection settings, kept in the main database's CODE_UTIL_LEF under
    /// the same codes as the LAN settings (2 IP, 3 key, 4 user, 5 password, 6 port, 7 database,
    /// 8 remote flag).
    /// </summary>
    class DbCmdHelper_CodeDefine
    {
        private readonly DbCmdHelper_CodeUtil codeUtil;

        public DbCmdHelper_CodeDefine(DbConnectorHelper argSystemDbConHelper)
        {
            codeUtil = new DbCmdHelper_CodeUtil(argSystemDbConHelper);
        }

        protected internal SystemDbConnectorInfomation fSystem_Db_ConnectionInfo_Select()
        {
            return codeUtil.fSystem_Db_ConnectionInfo();
        }

        protected internal void fSystem_Db_ConnectionInfo_Update(SystemDbConnectorInfomation argInfo)
        {
            // Reading first inserts any code that has no row yet, so every update below finds its row.
            codeUtil.fSystem_Db_ConnectionInfo();
            codeUtil.fCode_Update(2, argInfo.strDbSourceIP ?? "", null);
            codeUtil.fCode_Update(3, argInfo.strDesKey ?? "", null);
            codeUtil.fCode_Update(4, argInfo.strDbID ?? "", null);
            codeUtil.fCode_Update(5, argInfo.strDbPwd ?? "", null);
            codeUtil.fCode_Update(7, argInfo.strDbDbName ?? "", null);
            codeUtil.fCode_Update(8, null, argInfo.IsRemoteConnect);

            FbConnection con = codeUtil.fCmsGetFbConnection() as FbConnection;
            using (FbCommand cmd = con.CreateCommand())
            {
                cmd.CommandType = CommandType.Text;
                cmd.CommandText = "UPDATE CODE_UTIL_LEF SET CUL_INT1 = @PORT WHERE CUL_CODE = 6";
                cmd.Parameters.Add(new FbParameter("@PORT", argInfo.strPort));
                CommUtility.fOpen_mSystem_DbConnect(con, codeUtil.DbConDataHelper.databaseServerType);
                try { cmd.ExecuteNonQuery(); }
                finally { con.Close(); }
            }
        }
    }
}
