// Stand-in for the main client's button: a click listener added with a second argument.
using System;

public partial class GameButton {
    public void AddListener(Action<object> call, object arg) { AddListener(call); }
}
