/*
 * Wraps one public, mutable Info field in a class visible only within its assembly.
 */
namespace v1
{
    internal class Info_v1
    {
        public Zaltetra.Information.Info iSection;
    }
}
