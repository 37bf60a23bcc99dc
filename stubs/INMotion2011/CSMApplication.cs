// Stand-in for the simulation engine (namespace INMotion2011): it keeps the model the add-in
// builds and has no dynamics; Simulate steps the time and each part keeps the frame it was given.
using System;
using System.Collections.Generic;

namespace INMotion2011
{
    /// <summary>
    /// The engine object: gives new assemblies until it is quit.
    /// </summary>
    public class CSMApplication
    {
        /// <summary>True once Quit has been called.</summary>
        public bool IsQuit { get; private set; }
        /// <summary>The assemblies NewAssembly has given, in order.</summary>
        public List<CSMAssembly> Assemblies { get; } = new List<CSMAssembly>();

        /// <summary>
        /// Returns a new, empty CSMAssembly named "Assembly" and keeps it in Assemblies.
        /// </summary>
        /// <exception cref="InvalidOperationException">The application has been quit.</exception>
        public object NewAssembly()
        {
            if (IsQuit)
            {
                throw new InvalidOperationException("The simulation engine has been quit.");
            }
            CSMAssembly assembly = new CSMAssembly();
            Assemblies.Add(assembly);
            return assembly;
        }

        /// <summary>
        /// Ends the engine; later NewAssembly calls throw.
        /// </summary>
        public void Quit()
        {
            IsQuit = true;
        }
    }

    /// <summary>
    /// A model: its parts, joints and force-torque elements, in the order added, and markers fixed
    /// to the assembly.
    /// </summary>
    public class CSMAssembly
    {
        /// <summary>The assembly's name, the first part of every full name: "Assembly".</summary>
        public string Name { get; } = "Assembly";
        /// <summary>The parts.</summary>
        public List<CSMPart> Parts { get; } = new List<CSMPart>();
        /// <summary>The joints.</summary>
        public List<CSMJoint> Joints { get; } = new List<CSMJoint>();
        /// <summary>The force-torque elements.</summary>
        public List<CSMForceTorqueGeneral> ForceTorques { get; } = new List<CSMForceTorqueGeneral>();

        /// <summary>Adds a new part and returns it.</summary>
        public object AddPart()
        {
            CSMPart part = new CSMPart(this);
            Parts.Add(part);
            return part;
        }

        /// <summary>Returns a new marker fixed to the assembly (ground).</summary>
        public object AddMarker()
        {
            return new CSMMarker(() => Name);
        }

        /// <summary>Adds a new force-torque element and returns it.</summary>
        public object AddForceTorqueGeneral()
        {
            CSMForceTorqueGeneral forceTorque = new CSMForceTorqueGeneral();
            ForceTorques.Add(forceTorque);
            return forceTorque;
        }

        #region Joints (each adds a new joint of its kind to Joints and returns it)
        /// <summary>Adds a CSMFixedJoint.</summary>
        public object AddFixedJoint() { return AddJoint(new CSMFixedJoint()); }
        /// <summary>Adds a CSMRevoluteJoint.</summary>
        public object AddRevoluteJoint() { return AddJoint(new CSMRevoluteJoint()); }
        /// <summary>Adds a CSMCylindricalJoint.</summary>
        public object AddCylindricalJoint() { return AddJoint(new CSMCylindricalJoint()); }
        /// <summary>Adds a CSMPlanarJoint.</summary>
        public object AddPlanarJoint() { return AddJoint(new CSMPlanarJoint()); }
        /// <summary>Adds a CSMSphericalJoint.</summary>
        public object AddSphericalJoint() { return AddJoint(new CSMSphericalJoint()); }
        /// <summary>Adds a CSMPointInLineJoint.</summary>
        public object AddPointInLineJoint() { return AddJoint(new CSMPointInLineJoint()); }
        /// <summary>Adds a CSMPointInPlaneJoint.</summary>
        public object AddPointInPlaneJoint() { return AddJoint(new CSMPointInPlaneJoint()); }
        /// <summary>Adds a CSMLineInPlaneJoint.</summary>
        public object AddLineInPlaneJoint() { return AddJoint(new CSMLineInPlaneJoint()); }
        /// <summary>Adds a CSMAngleJoint.</summary>
        public object AddAngleJoint() { return AddJoint(new CSMAngleJoint()); }
        /// <summary>Adds a CSMCVCVJoint.</summary>
        public object AddCVCVJoint() { return AddJoint(new CSMCVCVJoint()); }

        private object AddJoint(CSMJoint _joint)
        {
            Joints.Add(_joint);
            return _joint;
        }
        #endregion

        /// <summary>
        /// Steps the time from _timeStart by _frameInterval up to _timeEnd, giving
        /// (int)Math.Round((_timeEnd - _timeStart) / _frameInterval) + 1 frames. No dynamics: every
        /// frame holds each part's MFf as it was given.
        /// </summary>
        /// <exception cref="ArgumentException">The interval or the tolerance is not positive, or the
        /// end is before the start.</exception>
        public List<CSMFrame> Simulate(double _timeStart, double _timeEnd, double _frameInterval, double _errorTolerance)
        {
            if (!(_frameInterval > 0))
            {
                throw new ArgumentException("The frame interval must be positive.", "_frameInterval");
            }
            if (!(_timeEnd >= _timeStart))
            {
                throw new ArgumentException("The end time must not be before the start time.", "_timeEnd");
            }
            if (!(_errorTolerance > 0))
            {
                throw new ArgumentException("The error tolerance must be positive.", "_errorTolerance");
            }
            int frameCount = (int)Math.Round((_timeEnd - _timeStart) / _frameInterval) + 1;
            List<CSMFrame> frames = new List<CSMFrame>(frameCount);
            for (int i = 0; i < frameCount; i++)
            {
                frames.Add(new CSMFrame(_timeStart + i * _frameInterval, Parts));
            }
            return frames;
        }
    }

    /// <summary>
    /// One result frame: its time and a copy of each part's MFf.
    /// </summary>
    public class CSMFrame
    {
        private readonly Dictionary<CSMPart, Array> m_partMFf = new Dictionary<CSMPart, Array>();

        internal CSMFrame(double _time, List<CSMPart> _parts)
        {
            Time = _time;
            foreach (CSMPart part in _parts)
            {
                m_partMFf[part] = part.MFf == null ? null : (Array)part.MFf.Clone();
            }
        }

        /// <summary>The frame's time in seconds.</summary>
        public double Time { get; }

        /// <summary>The part's MFf in this frame (16 values, row-major, metres).</summary>
        /// <exception cref="KeyNotFoundException">The part was not in the assembly when it ran.</exception>
        public Array PartMFf(CSMPart _part)
        {
            return m_partMFf[_part];
        }
    }
}
