/*
 * Pairs a string Control_ID with an integer ID through unchecked get/set properties; both start as
 * null and zero.
 */
namespace OBRITIX.Framework.Common
{
    public class ControlsData
    {
        private string _Control_ID;
        private int _ID;
        public string Control_ID
        {
            get { return _Control_ID; }
            set { _Control_ID = value; }
        }
        public int ID
        {
            get { return _ID; }
            set { _ID = value; }
        }
    	public ControlsData()
    	{
    		
    	}
    }
}
