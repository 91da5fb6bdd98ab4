using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace AGRIGRID {
  /// <summary>
  /// Lets a grid or library file name only this program's types and the plain system types and
  /// lists that they hold, so that reading a file builds no object of any other class. A list of
  /// objects is allowed: each object in it is bound here by its own type.
  /// </summary>
  internal class FileTypesBinder : SerializationBinder {
    public override Type BindToType(string assemblyName, string typeName) {
      Type type = Type.GetType(typeName + ", " + assemblyName);
      if (type == null || !Allowed(type)) {
        throw new SerializationException("The file holds a type that is not allowed: " + typeName);
      }
      return type;
    }

    private static bool Allowed(Type type) {
      if (type.IsArray) {
        return Allowed(type.GetElementType());
      }
      if (type.IsGenericType) {
        foreach (Type arg in type.GetGenericArguments()) {
          if (!Allowed(arg)) { return false; }
        }
        type = type.GetGenericTypeDefinition();
      }
      return type.Assembly == typeof(FileTypesBinder).Assembly || type.IsPrimitive
        || type == typeof(object) || type == typeof(string) || type == typeof(decimal) || type == typeof(List<>);
    }
  }
}
