// Stand-in for the main client's window framework: the dispose that windows call from their close.

public partial class UIView
{
    public void Dispose(object arg) { Dispose(); }
}
