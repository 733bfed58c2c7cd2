/*
 * Two IDependencyService implementations. DependencyStub keeps a type-to-instance dictionary
 * filled by Register. DependencyWrapper forwards to the Xamarin.Forms DependencyService.
 */
using System;
using Xamarin.Forms;
using System.Collections.Generic;

namespace LordeTia
{
	public class DependencyStub : IDependencyService
	{
		readonly Dictionary<Type, object> registeredServices = new Dictionary<Type, object>();

		public void Register<T>(object implt)
		{
			// Dictionary.Add throws when the same type is registered twice.
			registeredServices.Add(typeof(T),implt);
		}

		public T Get<T>() where T: class
		{
			// Throws KeyNotFoundException for a type that was never registered.
			return (T)registeredServices[typeof(T)];
		}
	}

	public class DependencyWrapper : IDependencyService
	{
        public DependencyWrapper()
        {
        }

        public T Get<T>() where T: class
        {
            return DependencyService.Get<T>();
        }
	}
}
