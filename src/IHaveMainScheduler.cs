/*
 * Supplies an Rx IScheduler; the example returns the WPF dispatcher's scheduler.
 */
using System.Reactive.Concurrency;

namespace DeepL.Utilities.Scheduling
{
    public interface IHaveMainScheduler
    {
        IScheduler MainScheduler { get; }
    }
}
