/// <summary>
/// Sends the final score to the "gameover" listeners' _GameOver method when constructed.
/// </summary>
[System.Serializable]
public class MessageGameOver : Message
{
    public int _finalScore;

    public MessageGameOver(int finalScore) : base("gameover")
    {
        _finalScore = finalScore;
        send();
    }
}
