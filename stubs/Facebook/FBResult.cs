// Stand-in for the Facebook SDK's answer to a call (the SDK is not rebuilt here).
public class FBResult
{
    public FBResult(string text, string error)
    {
        Text = text;
        Error = error;
    }

    public string Text { get; private set; }

    public string Error { get; private set; }
}
