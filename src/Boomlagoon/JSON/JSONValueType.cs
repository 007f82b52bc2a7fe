/*
 * Lists the six kinds of value a JSON item can hold.
 */
using UnityEngine;

namespace Boomlagoon.JSON {
    public enum JSONValueType {
        String, Number, Object, Array, Boolean, Null
    }
}
