/*
 * Flat record of auto-properties: integer keys and settings plus who created it and when. Unset
 * integers read as zero and CREATION_DATE reads as DateTime.MinValue.
 */
using System;

namespace OBRITIX.Framework.Common
{
    public class DomainSecurityData
    {
        #region"Properité's"
      
        public int ID { get; set; }

        public int NOT_ALLOWED_VALUE { get; set; }

        public int CAM_SMU_ID { get; set; }

        public int CAM_APP_ID { get; set; }

        public int CAM_DOM_ID { get; set; }

        public int ACTION_TYPE { get; set; }

        public int CONTROL_ID { get; set; }

        public int CRG_COM_ID { get; set; }

        public int CSR_GRP_ID { get; set; }

        public string CREATED_BY { get; set; }

        public DateTime CREATION_DATE { get; set; }
        #endregion
    }
}
