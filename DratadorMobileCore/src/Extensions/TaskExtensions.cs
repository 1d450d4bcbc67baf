/*
 * Adds a Forget extension so a caller can discard a Task without awaiting it.
 */
using System.Threading.Tasks;

namespace Dratador.Mobile.Core.Extensions
{
    public static class TaskExtensions
    {
        public static void Forget(this Task task)
        {
            task.ConfigureAwait(false);
        }
    }
}
