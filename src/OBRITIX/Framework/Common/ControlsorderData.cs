/*
 * Holds SORTING_ORDER and CONTAINER_CODE as strings behind plain get/set properties, with no
 * parsing or validation; both are null until set.
 */
namespace OBRITIX.Framework.Common
{
    public class ControlsorderData
    {
        private string _SORTING_ORDER;
        private string _CONTAINER_CODE;
     
        public string SORTING_ORDER
        {
            get { return _SORTING_ORDER; }
            set { _SORTING_ORDER = value; }
        }
        public string CONTAINER_CODE
        {
            get { return _CONTAINER_CODE; }
            set { _CONTAINER_CODE = value; }
        }
    	public ControlsorderData()
    	{
    		
    	}
    }
}
