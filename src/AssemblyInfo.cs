using System.Reflection;
using de.cyteren.integration.uci.net.v21.client;

[assembly: AssemblyVersion(AssemblyConstants.VERSION)]
[assembly: AssemblyFileVersion(AssemblyConstants.VERSION)]
[assembly: AssemblyCompany(AssemblyConstants.COMPANY_NAME)]
[assembly: AssemblyProduct(AssemblyConstants.PRODUCT_NAME)]
[assembly: AssemblyDescription(AssemblyConstants.PRODUCT_DESCRIPTION)]
