// Stand-in for Apple's Game Center: it logs what it would send (see OnlineSystemEmpty).
public class OnlineSystemGameCenter : OnlineSystemEmpty
{
}
