namespace PasswordExpirationNotifierGUI
{
    /// <summary>
    /// Strongly typed access to Resource1.resx: the messages of the scheduled-task time dialog.
    /// </summary>
    internal class Resource1
    {
        private static global::System.Resources.ResourceManager resourceMan;

        internal static global::System.Resources.ResourceManager ResourceManager
        {
            get
            {
                if (resourceMan == null)
                    resourceMan = new global::System.Resources.ResourceManager("PasswordExpirationNotifierGUI.Resource1", typeof(Resource1).Assembly);
                return resourceMan;
            }
        }

        internal static string MsgTaskTimeNotChange { get { return ResourceManager.GetString("MsgTaskTimeNotChange"); } }

        internal static string MsgNotificationSaved { get { return ResourceManager.GetString("MsgNotificationSaved"); } }

        internal static string MsgConfigurationSaved { get { return ResourceManager.GetString("MsgConfigurationSaved"); } }

        internal static string Schedule { get { return ResourceManager.GetString("Schedule"); } }

        internal static string MsgApplicationConfigurationCannotBeSaved { get { return ResourceManager.GetString("MsgApplicationConfigurationCannotBeSaved"); } }

        internal static string MsgReverseTaskTime { get { return ResourceManager.GetString("MsgReverseTaskTime"); } }
    }
}
