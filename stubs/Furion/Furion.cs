// Stand-in for the Furion framework (not served): dynamic API controllers, friendly exceptions, the
// transient marker and the current HttpContext, as far as this project calls them.
using System.ComponentModel;
using System.Reflection;
using Furion.DynamicApiController;
using Furion.FriendlyException;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc;
using Microsoft.AspNetCore.Mvc.ApplicationModels;
using Microsoft.AspNetCore.Mvc.Controllers;
using Microsoft.AspNetCore.Mvc.Filters;
using Microsoft.AspNetCore.Mvc.ModelBinding;
using Microsoft.Extensions.DependencyInjection;

namespace Furion
{
    /// <summary>Application-wide accessors.</summary>
    public static class App
    {
        private static readonly HttpContextAccessor Accessor = new();

        /// <summary>The HttpContext of the request being served, or null outside a request.</summary>
        public static HttpContext HttpContext => Accessor.HttpContext;
    }
}

namespace Furion.DependencyInjection
{
    /// <summary>Marks a class to be registered as transient for its interfaces.</summary>
    public interface ITransient;
}

namespace Furion.DatabaseAccessor
{
    /// <summary>Entity files import this namespace; nothing in it is called.</summary>
    public interface IEntity;
}

namespace Furion.FriendlyException
{
    /// <summary>An error meant for the caller, named by its code.</summary>
    public class FriendlyException(object errorCode, string message) : Exception(message)
    {
        public object ErrorCode { get; } = errorCode;
    }

    public static class Oops
    {
        /// <summary>Makes the exception for an error code; its message is the code's [Description], else its name.</summary>
        public static FriendlyException Oh(object errorCode, params object[] args)
        {
            var description = errorCode.GetType().GetField(errorCode.ToString() ?? "")?.GetCustomAttribute<DescriptionAttribute>()?.Description;
            return new FriendlyException(errorCode, $"[{errorCode}] {string.Format(description ?? errorCode.ToString() ?? "", args)}");
        }
    }
}

namespace Furion.DynamicApiController
{
    /// <summary>Every class that implements this is served as an MVC controller.</summary>
    public interface IDynamicApiController;

    /// <summary>Route settings: on a class the groups and <see cref="Module"/>, on a method its <see cref="Name"/>.</summary>
    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Method)]
    public class ApiDescriptionSettingsAttribute(params string[] groups) : Attribute
    {
        public string[] Groups { get; } = groups;
        public string Module { get; set; }
        public string Name { get; set; }
    }

    public static class DynamicApiControllerExtensions
    {
        /// <summary>
        /// Serves every <see cref="IDynamicApiController"/> at /api/{Module}/{class name less "Service"}/{Name},
        /// binds the complex parameters of a POST from its JSON body, and answers exceptions as JSON:
        /// a friendly exception with 400 and its code, any other with 500.
        /// </summary>
        public static IMvcBuilder AddDynamicApiControllers(this IMvcBuilder builder)
        {
            builder.Services.AddHttpContextAccessor();
            builder.ConfigureApplicationPartManager(manager => manager.FeatureProviders.Add(new DynamicControllerFeatureProvider()));
            return builder.AddMvcOptions(options =>
            {
                options.Conventions.Add(new DynamicApiConvention());
                options.Filters.Add(new FriendlyExceptionFilter());
            });
        }

        private static bool IsDynamic(Type type) => typeof(IDynamicApiController).IsAssignableFrom(type) && type is { IsClass: true, IsAbstract: false, IsPublic: true };

        private class DynamicControllerFeatureProvider : ControllerFeatureProvider
        {
            protected override bool IsController(TypeInfo typeInfo) => IsDynamic(typeInfo) || base.IsController(typeInfo);
        }

        private class DynamicApiConvention : IApplicationModelConvention
        {
            public void Apply(ApplicationModel application)
            {
                foreach (var controller in application.Controllers.Where(it => IsDynamic(it.ControllerType)))
                {
                    var module = controller.ControllerType.GetCustomAttribute<ApiDescriptionSettingsAttribute>()?.Module;
                    var name = controller.ControllerType.Name;
                    controller.ControllerName = name.EndsWith("Service") ? name[..^"Service".Length] : name;
                    foreach (var action in controller.Actions)
                    {
                        var actionName = action.ActionMethod.GetCustomAttribute<ApiDescriptionSettingsAttribute>()?.Name ?? action.ActionName;
                        var template = string.Join('/', new[] { "api", module, controller.ControllerName, actionName }.Where(it => !string.IsNullOrEmpty(it)));
                        foreach (var selector in action.Selectors)
                            selector.AttributeRouteModel = new AttributeRouteModel { Template = template };
                        if (!action.Attributes.OfType<HttpPostAttribute>().Any())
                            continue;
                        foreach (var parameter in action.Parameters.Where(it => it.BindingInfo is null && it.ParameterType.IsClass && it.ParameterType != typeof(string)))
                            parameter.BindingInfo = new BindingInfo { BindingSource = BindingSource.Body, EmptyBodyBehavior = EmptyBodyBehavior.Allow };
                    }
                }
            }
        }

        private class FriendlyExceptionFilter : IExceptionFilter
        {
            public void OnException(ExceptionContext context)
            {
                context.Result = context.Exception is FriendlyException.FriendlyException friendly
                    ? new ObjectResult(new { code = friendly.ErrorCode.ToString(), message = friendly.Message }) { StatusCode = StatusCodes.Status400BadRequest }
                    : new ObjectResult(new { code = context.Exception.GetType().Name, message = context.Exception.Message }) { StatusCode = StatusCodes.Status500InternalServerError };
                context.ExceptionHandled = true;
            }
        }
    }
}
