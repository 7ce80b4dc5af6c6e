using System;

namespace PlayerIOClient.Internal {

    public abstract partial class ApiChannelBase {

        /// <summary>
        /// The kinds of values an object property can hold.
        /// </summary>
        public enum ObjectValueType {
            /// <summary>
            /// Members take implicit values 0 to 10 in declared order, so inserting or reordering a
            /// member changes the integer behind every member after it.
            /// </summary>
            String,
            Int,
            UInt,
            Long,
            Bool,
            Float,
            Double,
            ByteArray,
            DateTime,
            Array,
            Obj
        }

        /// <summary>
        /// How objects are locked while they are loaded.
        /// </summary>
        public enum LockType {
            /// <summary>
            /// These take implicit values 0 to 2 in the order written, so NoLocks is the default
            /// value of a LockType field.
            /// </summary>
            NoLocks,
            LockIndividual,
            LockAll
        }

    }

}
