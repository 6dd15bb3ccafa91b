/*
 * One audit revision of an entity: when it happened, the entity's type name and id, who modified
 * it, the action text, the changed properties as a list of AuditItem entries, and a free comment.
 */
using System;
using System.Collections.Generic;

namespace QuateRen.PelraNex.ServiceData.DTOs.AuditTrail
{
    public class AuditTrailInfo
    {
        public string Id { get; set; }

        public DateTime RevisionDateTime { get; set; }

        public string EntityTypeName { get; set; }

        public long EntityId { get; set; }

        public long ModifiedBy { get; set; }

        public string Action { get; set; }

        public List<AuditItem> ModifiedProperties { get; set; }

        public string Comment { get; set; }
    }
}
