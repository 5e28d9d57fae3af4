// Stands in for the player's account on the game's server: it only holds the player's name.
public class NetworkUser
{
    public string UserName = string.Empty;
}
