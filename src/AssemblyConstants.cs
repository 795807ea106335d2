/*
 * Holds four descriptive strings for the assembly as compile-time constants; because const values
 * are copied into each user at build time, changing one requires rebuilding those users.
 */
using System;

namespace de.cyteren.integration.uci.net.v21.client
{
    /**
     * All constants that have to be defined in AssemblyInfo.cs.
     */
    internal struct AssemblyConstants
    {
        internal const String VERSION = (
            "2.1.0.0"
        );
        internal const String COMPANY_NAME = (
            "CYTEREN GmbH"
        );
        internal const String PRODUCT_NAME = (
            "UCI.NET Proxy Commons"
        );
        internal const String PRODUCT_DESCRIPTION = (
            "Commons of the .NET API Version of the CYTEREN User Call Interface"
        );
    }
}
