/*
 * Evaluates sin(x)/x, (1-cos x)/x and x/sin x, switching to short Taylor polynomials when |x| is
 * below 0.01, where the direct formulas divide by nearly zero. The float overloads compute in
 * double. Vectors turns an angle into a unit vector.
 */
using System;

namespace Operations {
    public static class Signals {
        private const double SINC_W = 1.0e-2;
        private const double SINC_P_C2 = -1.0 / 6.0;
        /// <summary>
        /// Uses the series 1 - x²/6 + x⁴/120, so at 0 it gives exactly 1 where sin(0)/0 would be
        /// NaN.
        /// </summary>
        private const double SINC_P_C4 = 1.0 / 120.0;

        private const double SINCRCP_P_C2 = 1.0 / 6.0;
        /// <summary>
        /// Uses the series of x/sin x, which is 1 + x²/6 + 7x⁴/360.
        /// </summary>
        private const double SINCRCP_P_C4 = 7.0 / 360.0;

        private const double COSINC_W = 1.0e-2;
        private const double COSINC_P_C1 = 0.5;
        /// <summary>
        /// Uses the series x/2 - x³/24, an odd function, so Cosinc keeps the sign of x instead of
        /// taking its absolute value.
        /// </summary>
        private const double COSINC_P_C3 = -1.0 / 24.0;
        
        public static float Sinc(float x) {
            return (float) Sinc((double) x);
        }

        public static double Sinc(double x) {
            x = Math.Abs(x);

            if (x >= SINC_W) return Math.Sin(x) / x;

            return SincPolynomial(x);
        }

        private static double SincPolynomial(double x) {
            double a = x * x;
            double b = a * a;

            return 1.0 + SINC_P_C2 * a + SINC_P_C4 * b;
        }

        public static float Cosinc(float x) {
            return (float) Cosinc((double) x);
        }

        public static double Cosinc(double x) {
            if (Math.Abs(x) >= COSINC_W) return (1.0 - Math.Cos(x)) / x;

            return CosincPolynomial(x);
        }
        
        private static double CosincPolynomial(double x) {
            return COSINC_P_C1 * x + COSINC_P_C3 * (x * x * x);
        }

        public static float SincRcp(float x) {
            return (float) SincRcp((double) x);
        }

        public static double SincRcp(double x) {
            x = Math.Abs(x);

            if (x >= SINC_W) return x / Math.Sin(x);

            return SincRcpPolynomial(x);
        }

        private static double SincRcpPolynomial(double x) {
            double a = x * x;
            double b = a * a;

            return 1.0 + SINCRCP_P_C2 * a + SINCRCP_P_C4 * b;
        }
    }

    public static class Vectors {
        /// <summary>
        /// The angle is in radians: 0 gives (1, 0) and π/2 gives (0, 1).
        /// </summary>
        public static UnityEngine.Vector2 FromRotation(float angle) {
            return new UnityEngine.Vector2(UnityEngine.Mathf.Cos(angle), UnityEngine.Mathf.Sin(angle));
        }
    }
}
