/// <summary>
/// Sends an empty message to the "boss" listeners' _TurboEnd method when constructed.
/// </summary>
[System.Serializable]
public class MessageTurboEnd : Message
{
    public MessageTurboEnd() : base("boss")
    {
        send();
    }
}
