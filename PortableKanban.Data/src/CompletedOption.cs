/*
 * Filter choices for how recently a task was completed; each Description attribute holds the label
 * text for its value.
 */
using System.ComponentModel;

namespace PortableKanban.Data
{
    public enum CompletedOption
    {
        [Description("Any date")]
        Any,
        [Description("<1 week")]
        LessThanOneWeek,
        [Description("<2 weeks")]
        LessThanTwoWeeks,
        [Description("<3 weeks")]
        LessThanThreeWeeks,
        [Description("<1 month")]
        LessThanOneMonth
    }
}
