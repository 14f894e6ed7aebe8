/*
 * Lazily creates one shared T on the first Instance read and returns that same object afterwards.
 */
using System;

class Singleton<T> where T : new() {
    private static T _inst;

    public static T Instance {
        get {
            if (_inst == null) {
                _inst = Activator.CreateInstance<T>();
            }

            return _inst;
        }
    }
}
