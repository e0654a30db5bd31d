namespace PasswordExpirationNotifierGUI
{
    /// <summary>
    /// Handed by the rule list to the windows it opens, so they can make it reload its grid after
    /// they save.
    /// </summary>
    public delegate void RefreshDelegate();
}
