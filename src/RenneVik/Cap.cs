using Microsoft.Extensions.DependencyInjection;
using RenneVik.Request;

namespace RenneVik.CAP
{
    /// <summary>
    /// 消息中心：通过 CAP 发布消息
    /// </summary>
    public static class MessageCenter
    {
        /// <summary>
        /// CAP 发布器（启动时设置）
        /// </summary>
        public static ICapPublisher Publisher { get; set; }

        /// <summary>
        /// 把同步结果发布到指定主题
        /// </summary>
        public static Task PublishSyncResultAsync(string topic, SyncResult result, CancellationToken cancellationToken = default) =>
            Publisher.PublishAsync(topic, result, cancellationToken: cancellationToken);
    }
}

namespace RenneVik.CAP.RequestHandlers
{
    /// <summary>
    /// CAP 订阅基类：每条消息在新的作用域中解析服务
    /// </summary>
    public abstract class BaseCapSubscribe<TService>(IServiceScopeFactory scopeFactory) : ICapSubscribe where TService : notnull
    {
        protected async Task ExecuteAsync(Func<TService, Task> action)
        {
            await using var scope = scopeFactory.CreateAsyncScope();
            await action(scope.ServiceProvider.GetRequiredService<TService>());
        }
    }
}
