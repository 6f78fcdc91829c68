/*
 * Creates a plugin object from a policy that names its class, letting Autofac supply the
 * constructor arguments. The class is found by name in the executing assembly and resolved from
 * the container. Any constructor parameter whose name is a key in the policy's ExtraParams is
 * filled by deserializing that entry's JSON into the parameter's type.
 */
using Autofac;
using Autofac.Core;
using TelnoRix.Core.exceptions;
using TelnoRix.Core.PackageLogic.Policies;
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Text.Json;
using System.Text.Json.Serialization;

namespace TelnoRix.Core.util
{
    public static class ComponentContextExtensions
    {
        public static T GetImplementationInstance<T>(this IComponentContext context, Implementation policy)
            where T : class
        {
            var type = policy.ClassName;
            // Only types in this assembly are found, and the class name must be
            // namespace-qualified.
            var impl = Assembly.GetExecutingAssembly().GetType(type);
            if (impl is null)
            {
                throw new RuntimeException("Type " + type + " is not found");
            }

            var extraParams = new List<Parameter>();
            if (policy.ExtraParams is not null && policy.ExtraParams.Count > 0)
            {
                // One ResolvedParameter serves every parameter. Its predicate picks the parameters
                // named in ExtraParams, and its factory deserializes the matching value, accepting
                // enums as camel-case strings or as numbers.
                extraParams.Add(new ResolvedParameter(
                    (pi, ctx) => KeyPresent(policy, pi),
                    (pi, ctx) => JsonSerializer.Deserialize(policy.ExtraParams[pi.Name!], pi.ParameterType, GetJsonOptions())
                    ));
            }

            // The as cast yields null when the created object is not a T, which leads to the
            // exception below.
            var pluginInstance = context.Resolve(impl, extraParams) as T;
            if (pluginInstance is null)
            {
                throw new RuntimeException("Type " + type + " does not implement " + typeof(T).FullName);
            }
            return pluginInstance;
        }

        static bool KeyPresent(Implementation policy, System.Reflection.ParameterInfo pi)
        {
            return pi.Name is not null && policy.ExtraParams is not null && policy.ExtraParams.ContainsKey(pi.Name);
        }

        static JsonSerializerOptions GetJsonOptions()
        {
            var opt = new JsonSerializerOptions();
            opt.Converters.Add(new JsonStringEnumConverter(JsonNamingPolicy.CamelCase, true));
            return opt;
        }
    }
}
