/*
 * Holds one process-wide JournalEventList in the static ListSpds.
 */
using System.Windows.Forms;
using Zaltetra.Journal;

class SpdsEvents
{
    public static JournalEventList ListSpds = new JournalEventList();

    public SpdsEvents()
    {}
}
