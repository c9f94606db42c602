namespace BriroTor
{
    /// <summary>
    /// Structured address parts, from building up to country. Any part may be null.
    /// </summary>
    public class Address
    {
        private string m_building;
        private string m_feature;
        private string m_street;
        private string m_sub_locality;
        private string m_locality;
        private string m_island;
        private string m_sub_admin_area;
        private string m_admin_area;
        private string m_country;
        private string m_post_code;

        public string Building
        {
            get { return m_building; }
            set { m_building = value; }
        }

        public string Feature
        {
            get { return m_feature; }
            set { m_feature = value; }
        }

        public string Street
        {
            get { return m_street; }
            set { m_street = value; }
        }

        /// <summary>
        /// The property name is spelled SubLocalty; renaming it breaks callers.
        /// </summary>
        public string SubLocalty
        {
            get { return m_sub_locality; }
            set { m_sub_locality = value; }
        }

        public string Locality
        {
            get { return m_locality; }
            set { m_locality = value; }
        }

        public string Island
        {
            get { return m_island; }
            set { m_island = value; }
        }

        public string SubAdminArea
        {
            get { return m_sub_admin_area; }
            set { m_sub_admin_area = value; }
        }

        public string AdminArea
        {
            get { return m_admin_area; }
            set { m_admin_area = value; }
        }

        public string Country
        {
            get { return m_country; }
            set { m_country = value; }
        }

        public string PostCode
        {
            get { return m_post_code; }
            set { m_post_code = value; }
        }
    }
}
