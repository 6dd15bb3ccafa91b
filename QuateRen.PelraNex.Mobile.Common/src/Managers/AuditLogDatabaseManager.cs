using System;
using System.IO;
using QuateRen.PelraNex.Mobile.Common.Models;

namespace QuateRen.PelraNex.Mobile.Common.Managers
{
    public class AuditLogDatabaseManager
    {
        /// <summary>
        /// The audit log database.
        /// </summary>
        private static AuditLogDatabase _auditLogDatabase;
        /// <summary>
        /// Gets the audit log database.
        /// </summary>
        /// <value>The audit log database.</value>
        public static AuditLogDatabase AuditLogDatabase
        {
            get
            {
                if (_auditLogDatabase == null)
                {
                    _auditLogDatabase =
                        new AuditLogDatabase(
                            Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "AuditLog.db3"));
                }

                return _auditLogDatabase;
            }
        }
    }
}
