/// <summary>
/// Sends an amount to the "score" listeners' _SetScore method when constructed.
/// </summary>
[System.Serializable]
public class MessageSetScore : Message
{
    public int _amount;

    public MessageSetScore(int amount) : base("score")
    {
        _amount = amount;
        send();
    }
}
