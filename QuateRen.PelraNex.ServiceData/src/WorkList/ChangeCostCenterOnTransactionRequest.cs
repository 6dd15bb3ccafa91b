/*
 * Request that sets a cost center name on one work-list entry, chosen by id.
 */
namespace QuateRen.PelraNex.ServiceData.DTOs.WorkList
{
    public class ChangeCostCenterOnTransactionRequest
    {
        public long WorkListId { get; set; }
        public string CostCenterName { get; set; }
    }
}
