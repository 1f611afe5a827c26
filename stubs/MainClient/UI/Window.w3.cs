// Stand-in for the main client's window framework: the disposal form that takes an argument.
public partial class UIView {
    public void Dispose(object arg) { Dispose(); }
}
