/// <summary>
/// Sends an empty message to the "player" listeners' _Restart method when constructed.
/// </summary>
[System.Serializable]
public class MessageRestart : Message
{
    public MessageRestart() : base("player")
    {
        send();
    }
}
