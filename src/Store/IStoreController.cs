/*
 * Handles a chosen StoreItem and returns a Task that callers can await.
 */
using System.Threading.Tasks;

namespace WordSlide.Store
{
    interface IStoreController
    {
        Task AmountSelected(StoreItem item);
    }
}
