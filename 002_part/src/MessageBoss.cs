/// <summary>
/// Sends its on flag to the "boss" listeners' _Boss method when constructed.
/// </summary>
[System.Serializable]
public class MessageBoss : Message
{
    public bool _on;

    public MessageBoss(bool on) : base("boss")
    {
        _on = on;
        send();
    }
}
