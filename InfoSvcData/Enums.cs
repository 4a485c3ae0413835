/*
 * Defines result codes for get and invoke operations, each split by the source of the failure. The
 * WPP namespace adds the date kinds that an order query's DateGroup can filter on.
 */
namespace InfoSvc.Data
{
    #region RESPONSES
    //GET RESPONSES
    public enum GetResponseCode
    {
        /// <summary>
        /// GET_OK and INVOKE_OK are each the first member, so a newly created response reports
        /// success until a code is assigned.
        /// </summary>
        GET_OK,
        GET_SQL_ERROR,
        GET_ORACLE_ERROR,
        GET_INFO_EXCEPTION,
        GET_UNKNOWN_EXCEPTION
    };

    //INVOKE RESPONSES
    public enum InvokeResponseCode
    {
        INVOKE_OK,
        INVOKE_SQL_ERROR,
        INVOKE_NULL_INPUT_ERROR,
        INVOKE_NULL_MEMBER_ERROR,
        INVOKE_IO_ERROR,
        INVOKE_DESERIALIZATION_ERROR,
        INVOKE_JSON_READER_ERROR,
        INVOKE_INFO_ERROR
    };
    #endregion
}

namespace InfoSvc.Data.WPP
{
    #region SUBSYSTEM ENUMS
    public enum DateType
    {
        ORDER_PROCESS,
        ORDER_CREATION,
        ORDER_TRANSACTION,
        PACKAGE_BOXED,
        PACKAGE_PICKUP,
        BATCH_CLEAR
    }
    #endregion
}
