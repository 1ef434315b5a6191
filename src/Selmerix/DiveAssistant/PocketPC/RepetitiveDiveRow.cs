namespace Selmerix.DiveAssistant.PocketPC
{
    /// <summary>
    /// Row heading. Pos must be numeric text when saved; Value is saved quoted.
    /// </summary>
    public class RepetitiveDiveRow
    {
        private string m_pos;
        private string m_value;

        public RepetitiveDiveRow()
        { }

        public string Pos
        {
            get { return m_pos; }
            set { m_pos = value; }
        }

        public string Value
        {
            get { return m_value; }
            set { m_value = value; }
        }
    }
}
