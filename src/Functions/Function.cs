/*
 * Maps an input between 0 and 1 to a value that moves from Start to End along a straight line, a
 * repeated cosine ease, or a reciprocal curve chosen by Type. Power shapes the two curves. Any
 * input outside the range, or a Length of 0 or less, gives End.
 */
using System;
using System.Numerics;

namespace Functions {
    public class Function {
        public enum Formula {
            Line = 0,
            Sine = 1,
            onePerX = 2
        };

        private float _startVal;
        private float _endVal;
        private float _length;
        private Formula _formula;
        /// <summary>
        /// This default is overwritten by the constructor, whose own default is the same 0.5.
        /// </summary>
        private float _power = 0.5f;

        public Function(Formula formula, float start, float end, float length, float power = 0.5f) {
            _formula = formula;
            _startVal = start;
            _endVal = end;
            _length = length;
            _power = power;
        }

        public Formula Type {
            get { return _formula; }
            set { _formula = value; }
        }

        public float Start {
            get { return _startVal; }
            set { _startVal = value; }
        }

        public float End {
            get { return _endVal; }
            set { _endVal = value; }
        }

        public float Length {
            get { return _length; }
            set { _length = value; }
        }

        public float Power {
            get { return _power; }
            set { _power = value; }
        }



        public float Value(float val) {
            // Equal endpoints skip the formulas entirely; a Formula value outside the enum falls
            // to the default branch and yields 0.
            if (_startVal == _endVal) {
                return _endVal;
            }

            switch (_formula) {
                case Formula.Line:
                    return LinearValue(val);
                case Formula.Sine:
                    return sineValue(val);
                case Formula.onePerX:
                    return onePerXValue(val);
                default:
                    return 0;
            }
        }

        private float LinearValue(float f) {
            // With val 0.5, Length 100, Start 0, End 1, f becomes 50, incr is 0.01, and the result
            // is 0.5, so the result depends only on val.
            f *= _length;
            if (_length > 0 && f < _length && f >= 0) {
                float incr = (_endVal - _startVal) / _length;
                return _startVal + incr * f;
            } else {
                return _endVal;
            }
        }

        private float xSquaredValue(float f) {
            
            f *= _length;

            float power = (float)(Math.Pow((_power * 1000.0), 3) / ((Math.Pow(1000, 3)) / 10));

            if (_length > 0 && f < _length && f >= 0 && power > 0 && _startVal != _endVal) {

                Complex eqs = _length / Complex.Pow(_endVal - _startVal, (1/power));

                Complex temp = ((_startVal) + (Complex.Pow((f / eqs), power)));
                float val = (float)temp.Real;
                if (val < 0) {
                    return onePerXValue(f);
                }
                return val;
            } else {
                return _endVal;
            }
        }

        private float onePerXValue(float f) {
           
            f *= _length;

            // The scaling reduces to 10 × Power³; the default Power of 0.5 gives 1.25.
            float power = (float)(Math.Pow((_power * 1000.0), 3) / ((Math.Pow(1000, 3)) / 10));
            
            if (_length > 0 && f < _length && f >= 0) {
                //these are quadratic formula ready variables
                double b = (-(_startVal + _endVal) * Math.Pow(_length, power));
                // quad2 is the offset c that makes 1/(f^p + 1/(Start+c)) − c equal Start at f = 0
                // and End at f = Length. Solving gives k·c² + k(Start+End)·c + (Start·End·k + End
                // − Start) = 0 with k = Length^p; Complex.Sqrt keeps a negative discriminant from
                // giving NaN.
                Complex temp = Complex.Sqrt((Math.Pow(Math.Pow(_length, power) * (_startVal + _endVal), 2))
                    - 4 * Math.Pow(_length, power) * (((_endVal * _startVal) * Math.Pow(_length, power))
                        + (_endVal) - (_startVal)));
                double a = (2 * Math.Pow(_length, power));

                //quadratic formula answers
                Complex quad2 = ((b) + temp) / a;

                temp = (1 / (Math.Pow(f, power) + 1 / ((_startVal) + (quad2))) - quad2);
                return (float)temp.Real;
            } else {
                return _endVal;
            }
        }

        private float sineValue(float f) {

            float power = (float)(Math.Pow((_power * 1000), 3) / ((Math.Pow(1000, 3)) / 10));
            
            // Unlike the other formulas the input is not scaled by Length, so f itself must lie in
            // [0, 1).
            if (_length > 0 && f < 1 && f >= 0) {
                double dist = _endVal - _startVal;


                double mul = f;

                // Each pass applies the cosine ease (1 − cos πx)/2 again, sharpening the S-curve;
                // a power of 1.25 runs two passes, and a power of 0 or less runs none, which
                // leaves the output linear.
                for (int i = 0; i < power; i++) {
                    mul = (1 - Math.Cos(Math.PI * mul)) / 2;
                }
                return (float)((_startVal) + dist * mul);
            } else {
                return _endVal;
            }
        }

    }

}
