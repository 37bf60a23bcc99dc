// Stand-in for the simulation engine (namespace INMotion2011): joints, motions and force-torque
// elements keep the names, marker names and expressions they are given; no dynamics.
namespace INMotion2011
{
    /// <summary>
    /// A joint between two markers, given by their full names.
    /// </summary>
    public abstract class CSMJoint
    {
        /// <summary>The joint's name.</summary>
        public string Name { get; set; }
        /// <summary>The full name of the first marker.</summary>
        public string MarkerI { get; set; }
        /// <summary>The full name of the second marker.</summary>
        public string MarkerJ { get; set; }
    }

    /// <summary>A joint that turns about the markers' common Z axis, which can be driven or freed.</summary>
    public abstract class CSMRotatingJoint : CSMJoint
    {
        /// <summary>The driven rotation, null until AddRotation is called.</summary>
        public CSMRotationalMotion RotationalMotion { get; private set; }
        /// <summary>The free Z rotation, null until AllowZRotation is called.</summary>
        public CSMAllowZRotation AllowZRotationObject { get; private set; }

        /// <summary>Gives the joint a new driven rotation and returns it.</summary>
        public object AddRotation()
        {
            RotationalMotion = new CSMRotationalMotion();
            return RotationalMotion;
        }

        /// <summary>Gives the joint a new free Z rotation and returns it.</summary>
        public object AllowZRotation()
        {
            AllowZRotationObject = new CSMAllowZRotation();
            return AllowZRotationObject;
        }
    }

    /// <summary>A joint that allows rotation about the markers' common Z axis.</summary>
    public class CSMRevoluteJoint : CSMRotatingJoint { }

    /// <summary>A joint that allows rotation about and translation along the common Z axis.</summary>
    public class CSMCylindricalJoint : CSMRotatingJoint
    {
        /// <summary>The driven translation, null until AddTranslation is called.</summary>
        public CSMTranslationalMotion TranslationalMotion { get; private set; }

        /// <summary>Gives the joint a new driven translation and returns it.</summary>
        public object AddTranslation()
        {
            TranslationalMotion = new CSMTranslationalMotion();
            return TranslationalMotion;
        }
    }

    /// <summary>A joint that keeps the markers' XY planes together, at an offset along Z.</summary>
    public class CSMPlanarJoint : CSMJoint
    {
        /// <summary>The offset along Z in metres.</summary>
        public double Offset { get; set; }
    }

    /// <summary>A joint that keeps an angle between the markers' Z axes.</summary>
    public class CSMAngleJoint : CSMJoint
    {
        /// <summary>The angle, as given.</summary>
        public double Angle { get; set; }
    }

    /// <summary>A joint that allows no relative motion.</summary>
    public class CSMFixedJoint : CSMJoint { }
    /// <summary>A joint that keeps the markers' origins together.</summary>
    public class CSMSphericalJoint : CSMJoint { }
    /// <summary>A joint that keeps the second marker's origin on the first marker's Z axis.</summary>
    public class CSMPointInLineJoint : CSMJoint { }
    /// <summary>A joint that keeps the second marker's origin in the first marker's XY plane.</summary>
    public class CSMPointInPlaneJoint : CSMJoint { }
    /// <summary>A joint that keeps the second marker's Z axis in the first marker's XY plane.</summary>
    public class CSMLineInPlaneJoint : CSMJoint { }
    /// <summary>A joint that keeps two curve markers' curves in contact.</summary>
    public class CSMCVCVJoint : CSMJoint { }

    /// <summary>A driven rotation of a joint.</summary>
    public class CSMRotationalMotion
    {
        /// <summary>The angle in radians as an expression in time.</summary>
        public string Rotation { get; set; }
    }

    /// <summary>A driven translation of a joint.</summary>
    public class CSMTranslationalMotion
    {
        /// <summary>The distance in metres as an expression in time.</summary>
        public string Translation { get; set; }
    }

    /// <summary>A free rotation about Z added to a joint, between two markers.</summary>
    public class CSMAllowZRotation
    {
        /// <summary>The element's name.</summary>
        public string Name { get; set; }
        /// <summary>The full name of the first marker.</summary>
        public string MarkerI { get; set; }
        /// <summary>The full name of the second marker.</summary>
        public string MarkerJ { get; set; }
    }

    /// <summary>A force and a torque between two markers, given as expressions.</summary>
    public class CSMForceTorqueGeneral
    {
        /// <summary>The element's name.</summary>
        public string Name { get; set; }
        /// <summary>The full name of the marker the load acts on.</summary>
        public string MarkerI { get; set; }
        /// <summary>The full name of the reference marker.</summary>
        public string MarkerJ { get; set; }
        /// <summary>The force along MarkerI's Z axis, as an expression.</summary>
        public string ForcezOnI { get; set; }
        /// <summary>The torque about MarkerI's Z axis, as an expression.</summary>
        public string TorquezOnI { get; set; }
    }
}
