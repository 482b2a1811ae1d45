using System.Security.Claims;
using Microsoft.AspNetCore.Http;
using Microsoft.Extensions.DependencyInjection;

namespace RenneVik.Service;

/// <summary>
/// 服务基类
/// </summary>
public abstract class BaseService(IServiceProvider provider) : IDynamicApiController
{
    /// <summary>
    /// 当前登录用户（令牌的 UserId 声明；未登录时为 0）
    /// </summary>
    protected CurrentUser User => new(long.TryParse(provider.GetService<IHttpContextAccessor>()?.HttpContext?.User.FindFirstValue("UserId"), out var userId) ? userId : 0);
}

/// <summary>
/// 当前用户
/// </summary>
public record CurrentUser(long UserId);
