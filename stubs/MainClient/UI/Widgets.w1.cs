// Stand-in for the main client's tweens: playing one way or the other by a flag.
public partial class UTweener
{
    public void Play(bool forward) { if (forward) PlayForward(); else PlayBackward(); }
}
