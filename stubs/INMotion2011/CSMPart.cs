// Stand-in for the simulation engine (namespace INMotion2011): parts and markers keep the values
// they are given; no dynamics, each part keeps the frame it was given.
using System;
using System.Collections.Generic;

namespace INMotion2011
{
    /// <summary>
    /// A rigid body of an assembly, with its curve markers.
    /// </summary>
    public class CSMPart
    {
        private readonly CSMAssembly m_assembly;

        internal CSMPart(CSMAssembly _assembly)
        {
            m_assembly = _assembly;
        }

        /// <summary>The part's name.</summary>
        public string Name { get; set; }
        /// <summary>The part's frame in the assembly: 16 values, row-major, metres.</summary>
        public Array MFf { get; set; }
        /// <summary>The initial linear velocity (3 values).</summary>
        public Array vOfO { get; set; }
        /// <summary>The initial angular velocity (3 values).</summary>
        public Array OmeOfO { get; set; }
        /// <summary>The part's curve markers.</summary>
        public List<CSMCurveMarker> CurveMarkers { get; } = new List<CSMCurveMarker>();

        /// <summary>The assembly's name, "/", and the part's name.</summary>
        public string FullName()
        {
            return m_assembly.Name + "/" + Name;
        }

        /// <summary>Returns a new marker fixed to the part.</summary>
        public object AddMarker()
        {
            return new CSMMarker(FullName);
        }

        /// <summary>Returns a new mass marker of the part.</summary>
        public object AddMassMarker()
        {
            return new CSMMassMarker(FullName);
        }

        /// <summary>Adds a new curve marker named "CurveMarker" + its number on the part.</summary>
        public object AddCurveMarker()
        {
            CSMCurveMarker curveMarker = new CSMCurveMarker(FullName);
            curveMarker.Name = "CurveMarker" + (CurveMarkers.Count + 1);
            CurveMarkers.Add(curveMarker);
            return curveMarker;
        }
    }

    /// <summary>
    /// A named frame fixed to a part or to the assembly.
    /// </summary>
    public class CSMMarker
    {
        private readonly Func<string> m_ownerFullName;

        internal CSMMarker(Func<string> _ownerFullName)
        {
            m_ownerFullName = _ownerFullName;
        }

        /// <summary>The marker's name.</summary>
        public string Name { get; set; }
        /// <summary>The marker's frame in its owner: 16 values, row-major, metres.</summary>
        public Array MFf { get; set; }

        /// <summary>The owner's full name, "/", and the marker's name.</summary>
        public string FullName()
        {
            return m_ownerFullName() + "/" + Name;
        }
    }

    /// <summary>
    /// A marker that carries a closed curve given by points, for curve-on-curve joints.
    /// </summary>
    public class CSMCurveMarker : CSMMarker
    {
        internal CSMCurveMarker(Func<string> _ownerFullName) : base(_ownerFullName)
        {
        }

        /// <summary>The curve's points as x, y, z triples (48 values).</summary>
        public Array rFpointsF { get; set; }
    }

    /// <summary>
    /// A part's centre of mass, mass and moments of inertia.
    /// </summary>
    public class CSMMassMarker : CSMMarker
    {
        internal CSMMassMarker(Func<string> _ownerFullName) : base(_ownerFullName)
        {
        }

        /// <summary>The centre of mass in the part's frame (3 values, metres).</summary>
        public Array rFfF { get; set; }
        /// <summary>The mass in kilograms.</summary>
        public double Mass { get; set; }
        /// <summary>Ixx, Iyy, Izz, Ixy, Ixz, Iyz (6 values, kg*m^2).</summary>
        public Array IxxIyyIzzIxyIxzIyz { get; set; }
    }
}
