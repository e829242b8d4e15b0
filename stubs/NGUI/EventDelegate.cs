// Stand-in for NGUI's EventDelegate: the game only declares a field of this type and never sets or runs it.
public class EventDelegate
{
}
