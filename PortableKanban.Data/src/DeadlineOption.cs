/*
 * Filter choices for task deadlines, adding Overdue to the same week/month ranges; each
 * Description attribute holds the value's label.
 */
using System.ComponentModel;

namespace PortableKanban.Data
{
    public enum DeadlineOption
    {
        [Description("Any date")]
        Any,
        [Description("Overdue")]
        Overdue,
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
