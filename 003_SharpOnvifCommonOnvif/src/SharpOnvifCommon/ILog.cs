namespace SharpOnvifCommon;

/// <summary>
/// 日志接口
/// </summary>
/// <remarks>
/// 提供各种级别的日志记录功能，包括错误、警告、信息、调试和跟踪级别
/// </remarks>
public interface ILog
{
    /// <summary>
    /// 记录错误级别日志消息
    /// </summary>
    /// <param name="error">错误消息</param>
    /// <remarks>
    /// 用于记录系统错误、异常和需要立即关注的问题
    /// </remarks>
    void LogError(string error);
    
    /// <summary>
    /// 记录警告级别日志消息
    /// </summary>
    /// <param name="warning">警告消息</param>
    /// <remarks>
    /// 用于记录潜在问题或需要注意但不立即的状况
    /// </remarks>
    void LogWarning(string warning);
    
    /// <summary>
    /// 记录信息级别日志消息
    /// </summary>
    /// <param name="info">信息消息</param>
    /// <remarks>
    /// 用于记录一般信息，如系统状态、操作成功等
    /// </remarks>
    void LogInfo(string info);
    
    /// <summary>
    /// 记录调试级别日志消息
    /// </summary>
    /// <param name="debug">调试消息</param>
    /// <remarks>
    /// 用于记录调试信息，通常在开发环境中使用
    /// </remarks>
    void LogDebug(string debug);
    
    /// <summary>
    /// 记录跟踪级别日志消息
    /// </summary>
    /// <param name="trace">跟踪消息</param>
    /// <remarks>
    /// 用于记录详细的程序执行流程，最详细的日志级别
    /// </remarks>
    void LogTrace(string trace);
    
    /// <summary>
    /// 获取或设置是否启用错误日志
    /// </summary>
    /// <value>true表示启用错误日志记录，false表示禁用</value>
    bool IsErrorEnabled { get; set; }
    
    /// <summary>
    /// 获取或设置是否启用警告日志
    /// </summary>
    /// <value>true表示启用警告日志记录，false表示禁用</value>
    bool IsWarningEnabled { get; set; }
    
    /// <summary>
    /// 获取或设置是否启用信息日志
    /// </summary>
    /// <value>true表示启用信息日志记录，false表示禁用</value>
    bool IsInfoEnabled { get; set; }
    
    /// <summary>
    /// 获取或设置是否启用调试日志
    /// </summary>
    /// <value>true表示启用调试日志记录，false表示禁用</value>
    bool IsDebugEnabled { get; set; }
    
    /// <summary>
    /// 获取或设置是否启用跟踪日志
    /// </summary>
    /// <value>true表示启用跟踪日志记录，false表示禁用</value>
    bool IsTraceEnabled { get; set; }
}
