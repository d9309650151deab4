// Stands in for MvvmCross 5 (MvvmCross.Platform.IoC.MvxLazySingletonCreator): builds one instance of a type
// through the IoC when it is first asked for.
using System;

namespace MvvmCross.Platform.IoC
{
    public class MvxLazySingletonCreator
    {
        readonly object _lock = new object();
        readonly Type _type;
        object _instance;

        public MvxLazySingletonCreator(Type type)
        {
            _type = type;
        }

        public object Instance
        {
            get
            {
                lock (_lock)
                    return _instance ?? (_instance = MvxSimpleIoCContainer.Instance.IoCConstruct(_type));
            }
        }
    }
}
