/*
 * Awaitable callback that receives a poll factory result and returns a Task.
 */
using QuateRen.PelraNex.Mobile.Common.Interfaces;
using System.Threading.Tasks;

namespace QuateRen.PelraNex.Mobile.Common.Entities
{
    public delegate Task CallBackActionAsyncDelegate(IPollFactoryResult result);

}
