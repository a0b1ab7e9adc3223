/*
 * Abstract base with two overridable async hooks, each completing immediately unless a subclass
 * overrides it.
 */
using System;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Builder;

namespace eController.WebUI.PlugIn
{
    public abstract class ServerExtensionService
    {
        /// <summary>
        /// Default does nothing with the application builder.
        /// </summary>
        public virtual Task Configure(IApplicationBuilder app) => Task.CompletedTask;

        public virtual Task ConfigureScope(IServiceProvider services) => Task.CompletedTask;
    }
}
