namespace it.dratefen.discovery
{
    /// <summary>
    /// The discovery service the client keeps in ConnectionManager.Discovery.
    /// </summary>
    public class Discovery
    {
    }
}
