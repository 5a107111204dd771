using System.Data.OleDb;

namespace RPPMAN
{
    /// <summary>
    /// データベース変更履歴 (新形式)
    /// OldMigrationの42段階の後の変更。各クラスはVersion(作成日時 yyyyMMddHHmmss)を持ち、
    /// Migratorがプログラム中のクラスを探してVersion順に適用し、適用済みのVersionを記録する。
    /// Up, Downで行ったことと逆のことをそれぞれ行うこと。
    /// </summary>
    internal abstract class Migration
    {
        /// <summary>
        /// The connection Migrator opened; Migrator sets it before it calls Up or Down.
        /// </summary>
        internal OleDbConnection Connection { get; set; }

        internal abstract string Version { get; }

        internal abstract void Up();

        internal abstract void Down();

        /// <summary>
        /// Runs one statement on Connection; the values are bound by position to its ? markers.
        /// </summary>
        protected void Execute(string sql, params object[] values)
        {
            using (var command = new OleDbCommand()) {
                command.Connection = Connection;
                command.CommandText = sql;
                foreach (var value in values) {
                    var parameter = new OleDbParameter();
                    parameter.Value = value;
                    command.Parameters.Add(parameter);
                }
                command.ExecuteNonQuery();
            }
        }
    }
}
