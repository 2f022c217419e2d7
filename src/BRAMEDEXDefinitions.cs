/*
 * Shared constants: two frames and four sensors, plus an enum naming the two frames.
 */
namespace BRAMEDEX {
        public class BRAMEDEXDefinitions {
                // Constant
        public const int MAX_FRAMES = 2;
		public const int MAX_SENSORS = 4;
        //
        // Logger related items
        //
        public enum Frame { Number_1, Number_2 }


    }

}
