/*
 * Converts SI force, displacement and pressure values into a chosen unit setting, formats them,
 * and supplies the matching unit labels. One stored Setting, set by a constructor or Select,
 * drives every conversion and label method, so a value and its label agree only when both are read
 * under the same setting. The Print_ methods scale Metric displacement to centimetres, while the
 * display methods keep millimetres.
 */
namespace BRAMEDEX {
	public class Units{

#region Enumerations

        public enum Setting { SI, Imperial, Metric };

#endregion
		
#region Fields

        private Setting _units;

#endregion

#region Constructors

        public Units() {
            // With no argument the setting starts as SI, so values pass through unchanged.
            Select(Setting.SI);
        }

		public Units(Setting units) {
            Select(units);
		}

#endregion
		
#region Members

		public void Select(Setting units){
		    _units = units;
		}

        public Setting GetSetting() {
            return _units;
        }

	    /// <summary>
	    /// SI force is in kN, matching ForceLegend; 2 kN gives about 449.6 under Imperial and about
	    /// 203.9 under Metric.
	    /// </summary>
	    public float ForceFromSI(float forceSI){
	        return _units switch {
	            Setting.Imperial => (float)(forceSI*224.80894387),
	            Setting.Metric => (float)(forceSI*101.9716213),
	            _ => forceSI,
	        };
	    }

        /// <summary>
        /// Imperial loads round to whole numbers and the other settings keep two decimals; 1.5 kN
        /// under Imperial is about 337.2, shown as "337".
        /// </summary>
        public string FormatLoadFromSI(float forceSI) {
            var force = ForceFromSI(forceSI);
            return _units switch {
                Setting.Metric => force.ToString("0.00"),
                Setting.Imperial => force.ToString("0"),
                _ => force.ToString("0.00"),
            };
        }

        /// <summary>
        /// Imperial shows three decimals because inch values are small; 10 mm becomes 0.3937, shown
        /// as "0.394".
        /// </summary>
        public string FormatDisplacementFromSI(float displacementSI) {
            var displacement = DisplacementFromSI(displacementSI);
            return _units switch {
                Setting.Metric => displacement.ToString("0.00"),
                Setting.Imperial => displacement.ToString("0.000"),
                _ => displacement.ToString("0.00"),
            };
        }

	    /// <summary>
	    /// Only Imperial converts, from mm to inches, so Metric stays in millimetres, as
	    /// DisplacementLegend reports.
	    /// </summary>
	    public float DisplacementFromSI(float displacementSI) {
	        return _units switch {
	            Setting.Imperial => (float)(displacementSI*0.03937007874),
	            _ => displacementSI,
	        };
	    }


        // For formatting readings on the printout (plural).
         public float Print_DisplacementFromSI(float displacementSI){
             // Metric divides by 10 to give centimetres, so 25 mm prints as 2.5, in line with
             // Print_DisplacementLegend.
             return _units switch {
                 Setting.Imperial => (float)(displacementSI*0.03937007874),
                 Setting.Metric => (float)(displacementSI/10.0),
                 _ => displacementSI,
             };
         }

        /// <summary>
        /// Uses "kg" where LoadLegend uses "kgf"; with addDescription under SI the result is "Force
        /// (kN)".
        /// </summary>
        public string ForceLegend(bool addDescription) {
            string value = addDescription ? "Force (" : "";
            // A setting outside the three named cases adds no unit, leaving "Force ()" or an empty
            // string.
            switch (_units) {
                case Setting.Metric:
                    value += "kg";
                    break;
                case Setting.Imperial:
                    value += "lb";
                    break;
                case Setting.SI:
                    value += "kN";
                    break;
            }
            if (addDescription)
                value += ")";

            return value;
        }


        public string LoadLegend() {
            string value = "";
            switch (_units) {
                case Setting.Metric:
                    value += "kgf";
                    break;
                case Setting.Imperial:
                    value += "lbf";
                    break;
                case Setting.SI:
                    value += "kN";
                    break;
            }
            return value;
        }


        public string LoadRateLegend() {
            string value = "";
            switch (_units) {
                case Setting.Metric:
                    value = "kgf/s";
                    break;
                case Setting.Imperial:
                    value = "lbf/s";
                    break;
                case Setting.SI:
                    value = "kN/s";
                    break;
            }
            return value;
        }


        public string DisplacementLegend(bool addDescription) {
            // Metric falls to the default and reads "mm", since DisplacementFromSI does not
            // convert for Metric.
            string value = addDescription ? "Displacement (" : "";
            switch (_units) {
                case Setting.Imperial:
                    value += "in";
                    break;
                default:
                    value += "mm";
                    break;
            }

            if (addDescription)
                value += ")";
            return value;
        }

        public string Print_DisplacementLegend(bool addDescription) {
            string value = addDescription ? "Displacement (" : "";
            switch (_units) {
                case Setting.SI:
                    value += "mm";
                    break;
                case Setting.Imperial:
                    // Imperial is labelled with the inch mark, so the result is Displacement (")
                    // when the description is added.
                    value += "\"";
                    break;
                case Setting.Metric:
                    value += "cm";
                    break;
                default:
                    value += "mm";
                    break;
            }
            if (addDescription)
                value += ")";
            return value;
        }


        /// <summary>
        /// Static, so it labels the setting passed in rather than the instance's own; any value
        /// other than Imperial or Metric reads "SI".
        /// </summary>
        public static string Legend(Setting units) {
            string legend;
            switch (units) {
                case Setting.Imperial:
                    legend = "Imperial";
                    break;
                case Setting.Metric:
                    legend = "Metric";
                    break;
                default:
                    legend = "SI";
                    break;
            }
            return legend;
        }


        #region Pressure units

		/// <summary>
		/// SI pressure is in N/mm2, per PressureLegend; 1 N/mm2 gives about 145.04 psi under
		/// Imperial and about 10.197 kgf/cm2 under Metric.
		/// </summary>
		public float PressureFromSI(float pressureSI){
            float pressure;
			switch(_units){
                case Setting.Imperial:
                    pressure = (float)(pressureSI*145.03773801);
					break;
                case Setting.Metric:
                    pressure = (float)(pressureSI*10.197162);
					break;
				default:
                    pressure = pressureSI;
					break;
			}
            return pressure;
		}


        public string PressureLegend(bool addDescription) {
            string value = addDescription ? "Pressure (" : "";
            switch (_units) {
                case Setting.Imperial:
                    value += "psi";
                    break;
                case Setting.Metric:
                    value += "kgf/cm2";
                    break;
                default:
                    value += "N/mm2";
                    break;
            }
            if (addDescription)
                value += ")";
            return value;
        }

        #endregion

		#endregion

	}
}
