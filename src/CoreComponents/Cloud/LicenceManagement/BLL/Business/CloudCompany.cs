/*
 * Declares an empty internal class with no members or behavior.
 */
using OBRITIX.Framework.DataAccess;
using CoreComponents.Cloud.LicenceManagement.DAL;
using JalvoTro.BLL;


namespace CoreComponents.Cloud.LicenceManagement.BLL.Business
{
    class CloudCompany
    {

    }
}
