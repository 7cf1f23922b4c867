/*
 * Access roles in ascending declaration order, each with a Description label.
 */
using System.ComponentModel;

namespace PortableKanban.Data
{
    public enum UserRole
    {
        [Description("Guest")]
        Guest,
        [Description("User")]
        User,
        [Description("Power User")]
        PowerUser,
        [Description("Administrator")]
        Admin
    }
}
