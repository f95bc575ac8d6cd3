/*
 * Holds the story dialogue as static lists of DialogData, one list per story step. Each entry
 * gives a PointIndex slot, a sprite path such as Log/tonyLog, and a line of text. The lists are
 * public static fields created once and shared, so code that edits or replaces one changes it for
 * every later reader.
 */
using System.Collections.Generic;

public static class DialogList
{
    /// <summary>
    /// Six lines from slot 1, all using the Log/tonyLog sprite, spoken as a single monologue.
    /// </summary>
    public static List<DialogData> DialogList1 = new List<DialogData>()
    {
        #region dialog

        new DialogData(1, "Log/tonyLog", "what another fruitless day...."),
        new DialogData(1, "Log/tonyLog", "couldn't even find healing herbs or anything."),
        new DialogData(1, "Log/tonyLog", "I'll have to go home and tell her that we're having ant soup again. "),
        new DialogData(1, "Log/tonyLog", "What a bummer.At least we have each other in such a shitty world."),
        new DialogData(1, "Log/tonyLog", "And uphill's the neighbor... "),
        new DialogData(1, "Log/tonyLog", "wonder if they're still alive.")

        #endregion
    };

    /// <summary>
    /// A single slot 1 line.
    /// </summary>
    public static List<DialogData> DialogList2 = new List<DialogData>()
    {
        #region dialog

        new DialogData(1, "Log/tonyLog", "Oh hey, dinner!")

        #endregion
    };

    /// <summary>
    /// The first entry uses PointIndex 3 with the Log/AntWeapon sprite, a value the 0, 1, 2 note on
    /// DialogData does not list. Three slot 1 lines with Log/tonyLog follow it.
    /// </summary>
    public static List<DialogData> DialogList3 = new List<DialogData>()
    {
        #region dialog

        new DialogData(3, "Log/AntWeapon", "get new weapon!"),
        new DialogData(1, "Log/tonyLog", "I remember the radio said that global dimming is getting worse again. "),
        new DialogData(1, "Log/tonyLog", "We'll even have to wear masks at home at some point!!!"),
        new DialogData(1, "Log/tonyLog", "Ugh, it's getting late. Better go home first.")

        #endregion
    };
    /// <summary>
    /// Twelve entries, all slot 1 with Log/tonyLog except the fourth. That entry uses PointIndex 3
    /// with Log/GirlDieLog.
    /// </summary>
    public static List<DialogData> DialogList4 = new List<DialogData>()
    {
        #region dialog

        new DialogData(1, "Log/tonyLog", "Guess who's home ————"),
        new DialogData(1, "Log/tonyLog", "?!!!?"),
        new DialogData(1, "Log/tonyLog", "Hailey?"),
        new DialogData(3, "Log/GirlDieLog", "Blood and the dead body"),
        new DialogData(1, "Log/tonyLog", "WTF happenned????"),
        new DialogData(1, "Log/tonyLog", "HAILEY!"),
        new DialogData(1, "Log/tonyLog",
            "What... Hold on, I'll go to the neighbor's, you wait RIGHT there!"),
        new DialogData(1, "Log/tonyLog", "a rip up her THROAT????"),
        new DialogData(1, "Log/tonyLog", "Why was there blood everywhere when she was at home all alone???"),
        new DialogData(1, "Log/tonyLog", "should I even bother to find the neighbor???"),
        new DialogData(1, "Log/tonyLog", "Almost ALL her limbs were detached?!?"),
        new DialogData(1, "Log/tonyLog", "What am I thinking!!! Just go!!")

        #endregion
    };
    /// <summary>
    /// Sixteen entries that alternate Log/tonyLog on slot 1 and Log/gilesLog on slot 2. By the
    /// DialogData note, these are the left and right slots.
    /// </summary>
    public static List<DialogData> DialogList5 = new List<DialogData>()
    {
        #region dialog

        new DialogData(1, "Log/tonyLog",
            "!HELLO?! Please, my daughter just got really hurt and we didn't have any medicine..."),
        new DialogData(1, "Log/tonyLog", "Her thoat's been slit, her arms torn, and her legs——"),
        new DialogData(2, "Log/gilesLog", "!Hello... you said your daughter was severely injured?"),
        new DialogData(1, "Log/tonyLog", "YES!"),
        new DialogData(1, "Log/tonyLog", "(what the... why is this man without a mask...?)"),
        new DialogData(2, "Log/gilesLog", "I'm extremely sorry to hear that..."),
        new DialogData(2, "Log/gilesLog",
            "but I'm afraid I also ran out of medicines ever since the chaos,"),
        new DialogData(2, "Log/gilesLog",
            "but I can give you this piece of advice from your description of her injury."),
        new DialogData(2, "Log/gilesLog", "On the bottom left corner there shows the bubbles of oxygen levels."),
        new DialogData(2, "Log/gilesLog",
            "I see that you've been cautious enough to wear your mask, but without refill,"),
        new DialogData(2, "Log/gilesLog", "you too may die throat-slit, limbs torn..."),
        new DialogData(1, "Log/tonyLog", "What are you saying...??"),
        new DialogData(2, "Log/gilesLog", "I'm so very sorry, "),
        new DialogData(2, "Log/gilesLog",
            "but please accept these gifts as they can be exchanged at the RECYCLING station in exchange for oxygen"),
        new DialogData(2, "Log/gilesLog", "as that's the most I can do."),
        new DialogData(1, "Log/tonyLog", "Since when did oxygen cost ANYTHING???")

        #endregion
    };

    /// <summary>
    /// A single entry with PointIndex 3 and the Log/tonyLog sprite.
    /// </summary>
    public static List<DialogData> DialogList6 = new List<DialogData>()
    {
        #region dialog

        new DialogData(3, "Log/tonyLog", "End of Prologue")

        #endregion
    };
    /// <summary>
    /// A single entry that repeats the last line of DialogList4.
    /// </summary>
    public static List<DialogData> DialogList7 = new List<DialogData>()
    {
        #region dialog

        new DialogData(1, "Log/tonyLog", "What am I thinking!!! Just go!!")

        #endregion
    };
}
