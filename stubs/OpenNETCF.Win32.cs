// Stand-in for OpenNETCF.Win32's registry classes, which read the device's registry.
// It hands each call to Microsoft.Win32.Registry, which Mono keeps in files:
// MONO_REGISTRY_PATH moves LocalMachine's folder and HOME CurrentUser's.
namespace OpenNETCF.Win32
{
    public static class Registry
    {
        public static readonly RegistryKey CurrentUser = new RegistryKey(Microsoft.Win32.Registry.CurrentUser);
        public static readonly RegistryKey LocalMachine = new RegistryKey(Microsoft.Win32.Registry.LocalMachine);
    }

    public class RegistryKey
    {
        private Microsoft.Win32.RegistryKey m_key;

        internal RegistryKey(Microsoft.Win32.RegistryKey key)
        {
            m_key = key;
        }

        private static RegistryKey Wrap(Microsoft.Win32.RegistryKey key)
        {
            return key == null ? null : new RegistryKey(key);
        }

        // The device takes "\ControlPanel\Owner" as well as "ControlPanel\Owner".
        public RegistryKey OpenSubKey(string name)
        {
            return Wrap(m_key.OpenSubKey(name.TrimStart('\\')));
        }

        public RegistryKey CreateSubKey(string name)
        {
            return Wrap(m_key.CreateSubKey(name.TrimStart('\\')));
        }

        public object GetValue(string name)
        {
            return m_key.GetValue(name);
        }

        public void SetValue(string name, object value)
        {
            m_key.SetValue(name, value);
        }
    }
}
