namespace survarium_launcher.Properties
{
    internal class Resources
    {
        private static System.Resources.ResourceManager m_resource_manager =
            new System.Resources.ResourceManager("survarium_launcher.Properties.Resources", typeof(Resources).Assembly);

        internal static System.Drawing.Bitmap s_17
        {
            get { return (System.Drawing.Bitmap) m_resource_manager.GetObject("s_17"); }
        }

        internal static System.Drawing.Bitmap s_06
        {
            get { return (System.Drawing.Bitmap) m_resource_manager.GetObject("s_06"); }
        }
    }
}
