/*
 * Filter choices for task status; each Description attribute holds its label.
 */
using System.ComponentModel;

namespace PortableKanban.Data
{
    public enum StatusOption
    {
        [Description("Any")]
        Any,
        [Description("Non-completed")]
        NonCompleted,
        [Description("Completed/canceled")]
        CompletedOrCanceled,
        [Description("Completed only")]
        CompletedOnly,
        [Description("Canceled only")]
        CanceledOnly
    }
}
