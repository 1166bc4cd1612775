namespace ZensaTro.DeviceInput.Interface
{
    /// <summary>
    /// Keyboard keys by name; a KeyboardAction's Key is compared against these names.
    /// </summary>
    public enum KeyboardKeys
    {
        A,
        B,
        C,
        D,
        E,
        F,
        G,
        H,
        I,
        J,
        K,
        L,
        M,
        N,
        O,
        P,
        Q,
        R,
        S,
        T,
        U,
        V,
        W,
        X,
        Y,
        Z,
        Esc,
        ControlLeft,
        ControlRight,
    }
}
