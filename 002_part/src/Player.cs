/// <summary>
/// A player seated at a table, as the server describes it.
/// </summary>
public class Player
{
}
