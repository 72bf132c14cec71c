/*
 * Plain data holder for a control action. Each private field is exposed through a get/set property
 * with no checks, so a new instance holds zero integers and null strings until callers assign
 * them.
 */
namespace OBRITIX.Framework.Common
{
    public class ControlActionData
    {
        private int _ACTION_TYPE;
        private int _GROUP_ID;
        private int _ID;
        private string _NAME;
        private int _OVERRIDE_BUSINESS_VISIBILTY;
        private string _CAM_DOM_ID;

        public int ID
        {
            get { return _ID; }
            set { _ID = value; }
        }
        public string CAM_DOM_ID
        {
            get { return _CAM_DOM_ID; }
            set { _CAM_DOM_ID = value; }
        }
        public string NAME
        {
            get { return _NAME; }
            set { _NAME = value; }
        }
        public int GROUP_ID
        {
            get { return _GROUP_ID; }
            set { _GROUP_ID = value; }
        }

        public int ACTION_TYPE
        {
            get { return _ACTION_TYPE; }
            set { _ACTION_TYPE = value; }
        }
        public int OVERRIDE_BUSINESS_VISIBILTY
        {
            get { return _OVERRIDE_BUSINESS_VISIBILTY; }
            set { _OVERRIDE_BUSINESS_VISIBILTY = value; }
        }
    	/// <summary>
    	/// The constructor is empty, so every value must be set afterwards through the properties.
    	/// </summary>
    	public ControlActionData()
    	{

    	}
    }
}
