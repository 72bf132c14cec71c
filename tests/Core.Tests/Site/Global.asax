<%@ Application Inherits="Core.Tests.FrameworkSiteApplication" %>
