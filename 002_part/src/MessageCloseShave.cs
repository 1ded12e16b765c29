/// <summary>
/// Sends a y value to the "player" listeners' _CloseShave method when constructed.
/// </summary>
[System.Serializable]
public class MessageCloseShave : Message
{
    public float _y;

    public MessageCloseShave(float Y) : base("player")
    {
        _y = Y;
        send();
    }
}
