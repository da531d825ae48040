/*
 * Holds a serializable binding of a pad id, axis number and sign; an axis that isn't positive
 * always leaves the unbound state -1, 0, 0.
 */
using UnityEngine;
using System;

[System.Serializable]
public class AxisCode {
    public int padId;
    public int axis;
    public int sign;

    public AxisCode() {
        this.padId = -1;
        this.axis = 0;
        this.sign = 0;
    }

    public AxisCode(int _padId, int _axis, int _sign) {
        this.Set(_padId, _axis, _sign);
    }

    public void Set(int _padId, int _axis, int _sign) {
        // Axis 0 or below means no binding, so Set(2, 0, 1) discards the pad and sign and stores
        // -1, 0, 0.
        if (_axis > 0) {
            this.padId = _padId;
            this.axis = _axis;
            this.sign = _sign;
        } else {
            this.padId = -1;
            this.axis = 0;
            this.sign = 0;
        }
    }
}
