/*
 * Builds an in-memory assembly with a grounded base and a shifted, rotated arm joined by one
 * constraint of each kind, and wraps it in a TestHost. The host tests then check the session's
 * browser-node model, the marker frames, the engine model that Simulate builds, the markers used
 * by loads, the motion expressions and the marker graphics. The other tests use data properties,
 * plot set-ups and the InventorButton helpers on their own, with no host. Numbers and Values
 * rewrite numeric text to six significant digits, so assertions compare rounded text rather than
 * raw doubles. Host makes a fresh assembly on every call, so the tests share no model state.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading;
using Inventor;
using INMotion2011;
using Xunit;

namespace INMotion2011Project.Tests
{
    /// <summary>
    /// The session and engine model of a small assembly with a constraint of each kind, and the
    /// rules of the data properties, motions, plot set-ups and button helpers. Numbers are compared to six digits.
    /// </summary>
    public class ModelTests
    {
        /// <summary>
        /// Matches unsigned decimals with an optional fraction and an upper-case exponent, which is
        /// the form the "R" format writes. A leading minus is outside the match, so Numbers keeps
        /// the sign.
        /// </summary>
        private static readonly Regex m_number = new Regex(@"\d+(\.\d+)?(E[-+]?\d+)?");

        [Fact]
        public void TheSessionHasANodePerOccurrenceAndJointAndFindsEachNodesOwner()
        {
            using (TestHost host = Host())
            {
                MotionSessionClass session = host.Session;
                // The top node's children are the occurrences in the order they were added, then a
                // single Joints folder.
                BrowserNode top = host.Document.BrowserPanes[1].TopNode, jointsNode = TestHost.Child(top, "Joints");
                Assert.Equal(new[] { "Base:1", "Arm:1", "Joints" }, top.BrowserNodes.Select(child => child.BrowserNodeDefinition.Label));
                // Each child of Joints is the BrowserNode of the joint at the same position in
                // ConstraintClassList, so the list and the tree stay in step.
                Assert.Equal(jointsNode.BrowserNodes, session.ConstraintClassList.Select(joint => joint.BrowserNode));

                // Each Markers node: the origin marker, then one per joint; the first entities of
                // Mate:11 and Mate:13 are the assembly's own, with no occurrence and no node.
                string[] names = session.ConstraintClassList.Select(joint => joint.JointName).ToArray();
                Assert.Equal(new[] { "Origin Marker" }.Concat(names.Where(name => name != "Mate:11" && name != "Mate:13").Select(name => name + ":MarkerI")), MarkerLabels(session.OccurrenceClassList[0]));
                // The arm, as the second occurrence in every constraint, carries a MarkerJ for
                // every listed joint, including the two assembly-level ones.
                Assert.Equal(new[] { "Origin Marker" }.Concat(names.Select(name => name + ":MarkerJ")), MarkerLabels(session.OccurrenceClassList[1]));
                ConstraintClass onAssembly = Joint(session, "Mate:11");
                // new object[3] holds three nulls, and Assert.Equal compares element by element,
                // so the occurrence, the marker's occurrence and the marker's node must all be
                // null.
                Assert.Equal(new object[3], new object[] { onAssembly.OccurrenceClass1, onAssembly.Entity1MarkerClass.Occurrence, onAssembly.Entity1MarkerClass.BrowserNode });
                // Round trip: each joint's node definition must lead back to the same
                // ConstraintClass instance.
                Assert.Equal(session.ConstraintClassList, session.ConstraintClassList.Select(joint => session.GetConstraintClassFromNodeDefinition(joint.BrowserNode.BrowserNodeDefinition)));
                MarkerClass[] markers = session.OccurrenceClassList.SelectMany(occurrence => occurrence.MarkerClassList).ToArray();
                // Covers both occurrences' markers, origin markers included.
                Assert.Equal(markers, markers.Select(marker => session.GetMarkerClassFromBrowserNodeDefinition(marker.BrowserNode.BrowserNodeDefinition)));

                // A motion's or property's node leads to its joint through its own lookup only.
                ConstraintClass[] owners = new[] { "Insert:2", "Flush:1", "Insert:1", "Mate:2", "Mate:12" }.Select(name => Joint(session, name)).ToArray();
                Func<int, BrowserNode> node = i => session.AddConstraintPropertyNode(owners[i], "Property");
                owners[0].RotationClass = new RotationClass(owners[0]) { BrowserNode = node(0) };
                owners[1].TranslationClass = new TranslationClass(owners[1]) { BrowserNode = node(1) };
                owners[2].TorquePropertyClass = new TorquePropertyClass(owners[2]) { BrowserNode = node(2) };
                owners[3].RotarySpringPropertyClass = new RotarySpringPropertyClass(owners[3]) { BrowserNode = node(3) };
                owners[4].LinearDamperPropertyClass = new LinearDamperPropertyClass(owners[4]) { BrowserNode = node(4) };
                BrowserNodeDefinition[] nodes = owners.Select(owner => owner.BrowserNode.BrowserNodes.Single().BrowserNodeDefinition).ToArray();
                Func<BrowserNodeDefinition, ConstraintClass>[] lookups =
                {
                    session.GetConstraintClassFromRotationNodeDefinition, session.GetConstraintClassFromTranslationNodeDefinition,
                    session.GetConstraintClassFromTorqueNodeDefinition, session.GetConstraintClassFromRotarySpringNodeDefinition,
                    session.GetConstraintClassFromLinearDamperNodeDefinition
                };
                for (int i = 0; i < lookups.Length; i++)
                {
                    // For lookup i, only nodes[i] gives its owner and every other property kind's
                    // node gives null. This proves that each lookup finds only its own kind.
                    Assert.Equal(owners.Select((owner, j) => i == j ? owner : null), nodes.Select(lookups[i]));
                    // A node that is no motion or property, such as the Joints folder, gives null.
                    Assert.Null(lookups[i](jointsNode.BrowserNodeDefinition));
                }
                Assert.Null(session.GetConstraintClassFromNodeDefinition(jointsNode.BrowserNodeDefinition));
                Assert.Null(session.GetMarkerClassFromBrowserNodeDefinition(jointsNode.BrowserNodeDefinition));
            }
        }

        /// <summary>
        /// The arm's marker (origin, X, Y, Z): plane, reversed plane, cylinder, cone, sphere,
        /// circle, arc, linear edge, work plane, oblique work axis, work point.
        /// </summary>
        [Theory]
        [InlineData("Mate:1", "1 2 2, 0 0 -1, 1 0 0, 0 -1 0")]
        [InlineData("Angle:1", "0 0 0, 0 0 -1, 1 0 0, 0 -1 0")]
        [InlineData("Mate:2", "0 0 5, 0 1 0, -1 0 0, 0 0 1")]
        [InlineData("Flush:1", "2 3 0, 0 -1 0, 0 0 -1, 1 0 0")]
        [InlineData("Mate:3", "2 3 1, 0 0 1, 0 -1 0, 1 0 0")]
        [InlineData("Insert:1", "0 2 0, 1 0 0, 0 0 -1, 0 1 0")]
        [InlineData("Insert:2", "3 0 0, 0 1 0, -1 0 0, 0 0 1")]
        [InlineData("Mate:5", "1 1 0, 0 0 1, 1 0 0, 0 1 0")]
        [InlineData("Mate:7", "0 7 0, 1 0 0, 0 1 0, 0 0 1")]
        [InlineData("Mate:8", "1 1 1, 0.958315 -0.127775 -0.255551, 0 0.894427 -0.447214, 0.285714 0.428571 0.857143")]
        [InlineData("Mate:4", "4 5 3, 1 0 0, 0 1 0, 0 0 1")]
        public void EachEntityKindGivesAMarkerFrameInPartSpace(string _joint, string _frame)
        {
            // Example for Mate:1: the arm plane's point (12, 1, 2) cm, minus the arm's shift of 10
            // on x, is (2, 1, 2). Since part x, y and z lie along assembly y, z and x, that is (1,
            // 2, 2) in part space. Its normal (0, 0, -1) becomes the marker's z axis (0, -1, 0).
            using (TestHost host = Host())
            {
                Point origin;
                Vector x, y, z;
                // Entity2MarkerClass is the arm-side marker, because every constraint in
                // CreateAssembly names the arm second.
                Joint(host.Session, _joint).Entity2MarkerClass.Transformation.GetCoordinateSystem(out origin, out x, out y, out z);
                // Both sides go through Numbers, so expected rows may be written with fewer digits
                // than the computed values.
                Assert.Equal(Numbers(_frame), string.Join(", ", Values(origin.X, origin.Y, origin.Z), Values(x.X, x.Y, x.Z), Values(y.X, y.Y, y.Z), Values(z.X, z.Y, z.Z)));
            }
        }

        /// <summary>
        /// A part per occurrence, in metres, the arm's Ixx Iyy Izz Ixy Iyz Ixz being 100 200 300 10
        /// 20 30 kg*cm^2; a joint per constraint: the grounded base's markers go on the assembly, a
        /// point, or a line against a plane, is MarkerJ; Mate:10, between circular edges, is none.
        /// </summary>
        [Fact]
        public void TheEngineModelHasAPartPerOccurrenceAndAJointPerConstraint()
        {
            using (TestHost host = Host())
            {
                MotionSessionClass session = host.Session;
                CSMAssembly assembly = Simulate(session);
                List<OccurrenceClass> occurrences = session.OccurrenceClassList;
                // MFf lists 16 values row by row. The rotation matches armPosition, and the 10 cm
                // shift appears as 0.1 m in the fourth value, so lengths go from centimetres to
                // metres.
                Assert.Equal("0 0 1 0.1 1 0 0 0 0 1 0 0 0 0 0 1", Values(occurrences[1].CADSMPart.MFf));
                // Every part's origin marker has the identity frame, whatever the occurrence's
                // placement.
                Assert.All(occurrences, occurrence => Assert.Equal("OriginMarker 1 0 0 0 0 1 0 0 0 0 1 0 0 0 0 1", occurrence.PartOriginMarker.Name + " " + Values(occurrence.PartOriginMarker.MFf)));
                CSMMassMarker arm = occurrences[1].PartMassMarker;
                // Inertia goes from kg*cm^2 to kg*m^2 by 1e-4, so 100 becomes 0.01. The order is
                // Ixx Iyy Izz Ixy Ixz Iyz, so Ixz (30, giving 0.003) comes before Iyz (20, giving
                // 0.002). The centre (1, 2, 3) cm becomes 0.01 0.02 0.03 m.
                Assert.Equal("2 | 0.01 0.02 0.03 0.001 0.003 0.002 | 0.01 0.02 0.03", Numbers(arm.Mass + " | " + Values(arm.IxxIyyIzzIxyIxzIyz) + " | " + Values(arm.rFfF)));
                CSMJoint fixedJoint = assembly.Joints.OfType<CSMFixedJoint>().Single();
                // Single requires exactly one fixed joint. It ties an assembly-level marker to the
                // grounded base's origin marker.
                Assert.Equal("FixedJoint:0 Assembly/FixedMarker:0 Assembly/Base:1/OriginMarker", fixedJoint.Name + " " + fixedJoint.MarkerI + " " + fixedJoint.MarkerJ);

                Assert.Equal(new[]
                {
                    "Mate:1 Planar Plane Plane: Planar I Arm:1/J 0.02",
                    "Mate:2 Cylindrical Workaxis Cyl: Cylindrical I Arm:1/J",
                    "Flush:1 Cylindrical Cyl Cone: Cylindrical I Arm:1/J",
                    "Mate:3 Spherical Workpoint Sph: Spherical I Arm:1/J",
                    "Mate:4 PointInLine EdgeLinear Workpoint: PointInLine I Arm:1/J",
                    "Mate:5 PointInLine Workpoint EdgeLinear: PointInLine Arm:1/J I",
                    "Mate:6 PointInPlane Plane Sph: PointInPlane I Arm:1/J",
                    "Mate:7 PointInPlane Sph Workplane: PointInPlane Arm:1/J I",
                    "Mate:8 LineInPlane Plane Workaxis: LineInPlane I Arm:1/J",
                    "Mate:9 LineInPlane Workaxis Workplane: LineInPlane Arm:1/J I",
                    "Insert:1 Revolute EdgeCircular EdgeCircular: Revolute I Arm:1/J",
                    "Insert:2 Revolute EdgeCircular EdgeCircular: Revolute I Arm:1/J",
                    "Angle:1 Angle Plane Plane: Angle I Arm:1/J 0.5236",
                    "Tangent:1 Tangent Cyl Cyl: CVCV Base:1/Curve1 Arm:1/Curve1",
                    "Mate:11 Planar Workplane Plane: Planar I Arm:1/J 0.02",
                    "Mate:12 Cylindrical Cyl Workaxis: Cylindrical I Arm:1/J",
                    "Mate:13 Spherical Workpoint Sph: Spherical I Arm:1/J"
                }, session.ConstraintClassList.Select(Describe));

                // The axes are stored as columns: x (0, 0, -1), y (1, 0, 0), z (0, -1, 0),
                // matching the Mate:1 frame. The last column is the part-space origin (1, 2, 2) cm
                // in metres.
                Assert.Equal("0 1 0 0.01 0 0 -1 0.02 -1 0 0 0.02 0 0 0 1", Values(Joint(session, "Mate:1").Entity2MarkerClass.CADSMMarker.MFf));
                // Mate:13's first entity is the assembly work point at (0, 0, 5) cm, so its marker
                // has the identity axes and is moved 0.05 m along z.
                Assert.Equal("1 0 0 0 0 1 0 0 0 0 1 0.05 0 0 0 1", Values(Joint(session, "Mate:13").Entity1MarkerClass.CADSMMarker.MFf));

                // Tangent:1's curve on the arm: a 1 cm circle about the part's z axis, 5 cm along it.
                double[] points = (double[])occurrences[1].CADSMPart.CurveMarkers.Single().rFpointsF;
                // rFpointsF holds the 16 points as flat x, y, z triples. Each point's distance
                // from the z axis must be 0.01 and its z must be 0.05.
                Assert.All(Enumerable.Range(0, 16), i => Assert.Equal("0.01 0.05", Values(Math.Sqrt(points[3 * i] * points[3 * i] + points[3 * i + 1] * points[3 * i + 1]), points[3 * i + 2])));
            }
        }

        /// <summary>
        /// A sub-assembly is one part: two 1 kg parts 10 cm apart on x, each 2 kg*cm^2 about every
        /// axis through its centre, give 2 kg at 5 cm with 4, 54, 54 kg*cm^2 about that centre;
        /// a joint on one of its parts is on the sub-assembly's part.
        /// </summary>
        [Fact]
        public void ASubAssemblyIsOnePartWithItsPartsMassAndMoments()
        {
            AssemblyDocument document = new AssemblyDocument("Top.iam"), sub = new AssemblyDocument("Sub.iam");
            MassProperties mass = new MassProperties(1, P(0, 0, 0), 2, 2, 2, 0, 0, 0);
            Matrix tenAlongX = new Matrix();
            tenAlongX.SetTranslation(new Vector(10, 0, 0), true);
            ComponentOccurrence inner = sub.ComponentDefinition.Occurrences.Add("Part:1", new PartDocument("Part.ipt", mass), new Matrix());
            sub.ComponentDefinition.Occurrences.Add("Part:2", new PartDocument("Part.ipt", mass), tenAlongX);
            ComponentOccurrence b = document.ComponentDefinition.Occurrences.Add("Base:1", new PartDocument("Base.ipt", mass), new Matrix());
            b.Grounded = true;
            // Making Sub:1 the parent of Part:1 means the Insert constraint points at a part
            // nested inside the sub-assembly.
            inner.ParentOccurrence = document.ComponentDefinition.Occurrences.Add("Sub:1", sub, new Matrix());
            Edge circle = new Edge(new Circle(P(0, 0, 0), U(0, 0, 1), 1));
            document.ComponentDefinition.Constraints.Add(new InsertConstraint("Insert:1", circle, b, circle, inner, new Parameter("0 mm", 0)));
            using (TestHost host = new TestHost(true, document))
            {
                host.Session.Simulate();
                Assert.Equal(new[] { "Assembly/Base:1", "Assembly/Sub:1" }, host.Session.OccurrenceClassList.Select(occurrence => occurrence.CADSMPart.FullName()));
                CSMMassMarker marker = host.Session.OccurrenceClassList[1].PartMassMarker;
                // Worked example: centres at 0 and 10 cm give 5 cm (0.05 m). Ixx is 2 + 2 = 4,
                // since both centres lie on the x axis. Iyy and Izz are each 2 × (2 + 1 × 5²) =
                // 54. Dividing by 1e4 turns kg*cm^2 into kg*m^2, so 4 becomes 0.0004.
                Assert.Equal("2 | 0.05 0 0 | 0.0004 0.0054 0.0054 0 0 0", Numbers(marker.Mass + " | " + Values(marker.rFfF) + " | " + Values(marker.IxxIyyIzzIxyIxzIyz)));
                // MarkerJ's path begins with the sub-assembly, so the joint is placed on the
                // sub-assembly's part, not on Part:1.
                Assert.StartsWith("Assembly/Sub:1/", ((CSMJoint)host.Session.ConstraintClassList.Single().CADSMJointObject).MarkerJ);
            }
        }

        /// <summary>
        /// All six data properties and the free Z rotation on a joint: the loads it takes, each as
        /// a force or a torque, all on markers of their own.
        /// </summary>
        [Theory]
        [InlineData("Insert:1", "Torque RotarySpring RotaryDamper")]
        [InlineData("Mate:2", "Force LinearSpring LinearDamper Torque RotarySpring RotaryDamper")]
        public void EachLoadAndTheFreeZRotationGetMarkersOfTheirOwn(string _joint, string _loads)
        {
            using (TestHost host = Host())
            {
                ConstraintClass joint = Joint(host.Session, _joint);
                foreach (string kind in "Force LinearSpring LinearDamper Torque RotarySpring RotaryDamper".Split(' '))
                {
                    // Fills the six property slots by reflection, using names of the form kind +
                    // "PropertyClass". Each property comes from CreateProperty with no joint.
                    typeof(ConstraintClass).GetProperty(kind + "PropertyClass").SetValue(joint, CreateProperty(kind));
                }
                joint.AllowZRotation = true;
                CSMAssembly assembly = Simulate(host.Session);

                // Insert:1 is expected to keep only the three torque kinds, while Mate:2 keeps all
                // six. Each load is labelled by which of ForcezOnI and TorquezOnI is set, so a
                // load with both set or neither set would fail to match.
                Assert.Equal(_loads.Split(' ').Select(kind => _joint + " (" + kind + ") " + (kind == "Torque" || kind.StartsWith("Rotary") ? "torque" : "force")),
                    assembly.ForceTorques.Select(load => load.Name + (load.ForcezOnI != null ? " force" : "") + (load.TorquezOnI != null ? " torque" : "")));
                CSMJoint engineJoint = (CSMJoint)joint.CADSMJointObject;
                // The free rotation is read from whichever of the two engine joint kinds these
                // rows produce, revolute or cylindrical.
                CSMAllowZRotation free = (engineJoint as CSMRevoluteJoint)?.AllowZRotationObject ?? ((CSMCylindricalJoint)engineJoint).AllowZRotationObject;
                IEnumerable<string> markers = new[] { engineJoint.MarkerI, engineJoint.MarkerJ, free.MarkerI, free.MarkerJ }.Concat(assembly.ForceTorques.SelectMany(load => new[] { load.MarkerI, load.MarkerJ }));
                Assert.Empty(markers.GroupBy(name => name).Where(group => group.Count() > 1).Select(group => group.Key));
            }
        }

        /// <summary>
        /// On Insert:1 (assembled at 0), Mate:2 (at pi/2, 15 cm apart) or Mate:12 (at -pi/2): a
        /// speed and its unit index, or an amplitude, its unit, a frequency, an offset and its unit.
        /// </summary>
        [Theory]
        [InlineData("Insert:1", "Rotation 180 0", "3.14159*time +0")]
        [InlineData("Insert:1", "Rotation 90 0 0.5 0.25 1", "1.5708*sin(2*pi*0.5*time-0.25) +0")]
        [InlineData("Insert:1", "Rotation 0.5 1 2 180 0", "0.5*sin(2*pi*2*time-3.14159) +0")]
        [InlineData("Mate:2", "Rotation 90 0", "1.5708*time +1.5708")]
        [InlineData("Mate:2", "Rotation 0.5 1 1 90 0", "0.5*sin(2*pi*1*time-1.5708) +1.5708")]
        [InlineData("Mate:12", "Rotation 90 0", "1.5708*time +-1.5708")]
        [InlineData("Mate:2", "Translation 10 0", "0.01*time +0.15")]
        [InlineData("Mate:2", "Translation 1 1", "0.0254*time +0.15")]
        [InlineData("Mate:2", "Translation 2 2", "2*time +0.15")]
        [InlineData("Mate:2", "Translation 5 0 1 90 0", "0.005*sin(2*pi*1*time-1.5708) +0.15")]
        public void AMotionBecomesAnExpressionInSIUnits(string _joint, string _motion, string _expected)
        {
            using (TestHost host = Host())
            {
                ConstraintClass joint = Joint(host.Session, _joint);
                // Drops the kind word and pads with three zeros, so a two-number row such as
                // "Rotation 180 0" becomes 180 0 0 0 0. Its zero frequency then makes the motion
                // constant.
                double[] values = _motion.Split(' ').Skip(1).Select(value => double.Parse(value, CultureInfo.InvariantCulture)).Concat(new double[3]).ToArray();
                MotionClass motion = _motion.StartsWith("Rotation") ? (MotionClass)new RotationClass(joint) : new TranslationClass(joint);
                motion.OscillationBool = values[2] != 0;
                // The first number serves as either the speed or the amplitude, so both fields
                // take it, along with its unit index.
                motion.ConstantValue = motion.AmplitudeValue = values[0];
                motion.ConstantUnitIndex = motion.AmplitudeUnitIndex = (int)values[1];
                motion.Frequency = values[2];
                motion.OffsetValue = values[3];
                motion.OffsetUnitIndex = (int)values[4];
                // The as casts leave the other motion null, so the joint has only one motion.
                joint.RotationClass = motion as RotationClass;
                joint.TranslationClass = motion as TranslationClass;
                host.Session.Simulate();

                CSMCylindricalJoint cylindrical = joint.CADSMJointObject as CSMCylindricalJoint;
                // A translation is read from the cylindrical joint. A rotation is read from the
                // revolute joint when there is one, and otherwise from the cylindrical joint.
                string expression = joint.TranslationClass != null ? cylindrical.TranslationalMotion.Translation : ((joint.CADSMJointObject as CSMRevoluteJoint)?.RotationalMotion ?? cylindrical.RotationalMotion).Rotation;
                // Example: "Rotation 90 0 0.5 0.25 1" gives an amplitude of 90 degrees (1.5708
                // rad), a frequency of 0.5, and an offset of 0.25 that is not converted, since its
                // unit index is 1. The trailing term is the assembled position: 1.5708 for Mate:2
                // and 0.15 m for its 15 cm translation.
                Assert.Equal(Numbers(_expected), Numbers(expression));
            }
        }

        [Fact]
        public void ShowMarkerDrawsTheAxesAndHideMarkerClearsThem()
        {
            using (TestHost host = Host())
            {
                OccurrenceClass arm = host.Session.OccurrenceClassList[1];
                MarkerClass marker = Joint(host.Session, "Mate:1").Entity2MarkerClass;
                // The marker graphics live on the arm part's definition under a key built from the
                // occurrence name.
                ClientGraphics graphics = ((PartDocument)arm.Occurrence.Definition.Document).ComponentDefinition.ClientGraphicsCollection["IN-Motion-Markers-Arm:1"];
                // Takes the first line of each graphics node, which gives one x axis per shown
                // marker, in node order.
                Func<string[]> drawnXAxes = () => Enumerable.Range(1, graphics.Count).Select(i => Axis(graphics[i][1])).ToArray();

                arm.ShowMarker(marker);
                LineGraphics[] lines = Enumerable.Range(1, graphics[1].Count).Select(i => graphics[1][i]).ToArray();
                // One line per axis, each starting at the marker origin (1, 2, 2) and pointing
                // along the Mate:1 frame's x, y and z.
                Assert.Equal(new[] { "1 2 2 0 0 -1", "1 2 2 1 0 0", "1 2 2 0 -1 0" }, lines.Select(Axis));
                // The axes use colour sets 1, 2 and 3 of the arm's GraphicsDataSetsMarker, in x,
                // y, z order.
                Assert.Equal(new[] { 1, 2, 3 }.Select(arm.GraphicsDataSetsMarker.ItemById), lines.Select(line => (object)line.ColorSet));
                arm.ShowMarker(arm.MarkerClassList[0]);
                // Showing a second marker adds a node after the first rather than replacing it.
                Assert.Equal(new[] { "1 2 2 0 0 -1", "0 0 0 1 0 0" }, drawnXAxes());
                arm.HideMarker(marker);
                // HideMarker removes only the node of the marker it is given.
                Assert.Equal(new[] { "0 0 0 1 0 0" }, drawnXAxes());
                arm.ShowMarker(marker);
                // A marker shown again goes to the end, so node order follows the order of show
                // calls.
                Assert.Equal(new[] { "0 0 0 1 0 0", "1 2 2 0 0 -1" }, drawnXAxes());
            }
        }

        /// <summary>
        /// Wrong factors once gave 1 lbf as 0.224808 N, 1 kN as 10000 N, 25 mm as 2.5E-05 m; 1
        /// lbf/in and 1 lbf*s/in were once 0.005710147.
        /// </summary>
        [Theory]
        [InlineData("Force", 2.5, 0, "2.5")]
        [InlineData("Force", 1d, 1, "4.448222")]
        [InlineData("Force", 1d, 2, "1000")]
        [InlineData("Torque", 2.5, 0, "2.5")]
        [InlineData("Torque", 1d, 1, "0.112984829")]
        [InlineData("Torque", 1e7, 2, "1")]
        [InlineData("LinearSpring", 200d, 0, "200*(rIJKi(self, I, 3) - 0.025)")]
        [InlineData("LinearSpring", 1d, 1, "175.127*(rIJKi(self, I, 3) - 0.025)")]
        [InlineData("LinearDamper", 2d, 0, "2*vIJKi(self, I, 3)")]
        [InlineData("LinearDamper", 1d, 1, "175.127*vIJKi(self, I, 3)")]
        [InlineData("LinearDamper", 1d, 2, "175.127*vIJKi(self, I, 3)")]
        [InlineData("RotarySpring", 2d, 0, "2*thetaIJKi(self, I, 3)")]
        [InlineData("RotarySpring", 1d, 1, "57.2958*thetaIJKi(self, I, 3)")]
        [InlineData("RotarySpring", 1d, 2, "0.112985*thetaIJKi(self, I, 3)")]
        [InlineData("RotaryDamper", 2d, 0, "2*omeIJKi(self, I, 3)")]
        public void EachDataPropertyWritesItsEquationInSIUnits(string _kind, double _value, int _unit, string _expected)
        {
            // The property is on no joint, so the equation depends only on the value, the unit
            // and, for the spring, the 25 mm free length.
            DynamicPropertyClass property = CreateProperty(_kind);
            property.Value = _value;
            property.ValueUnitIndex = _unit;

            // Worked rows: 1 lbf is 4.448222 N, and 1 lbf*in is 0.112984829 N*m. For the linear
            // spring, unit 1 gives 4.448222 / 0.0254 = 175.127 per metre, and the 25 mm free
            // length appears as 0.025. For the rotary spring, unit 1 gives 57.2958, the factor
            // between degrees and radians.
            Assert.Equal(Numbers(_expected), Numbers(property.GetForceTorqueGeneralEquation()));
        }

        /// <summary>
        /// A marker's plot by its measurement; a data property's is a force or, for the
        /// identifiers that mean torque, a torque.
        /// </summary>
        [Theory]
        [InlineData("Marker", 0, 0, 2, "Position (X) metre")]
        [InlineData("Marker", 1, 1, 1, "Velocity (Y) inch/s")]
        [InlineData("Marker", 2, 2, 0, "Acceleration (Z) mm/s^2")]
        [InlineData("Marker", 3, 3, 1, "Angular Velocity (Magnitude) rad/s")]
        [InlineData("Marker", 4, 0, 0, "Angular Acceleration (X) deg/s^2")]
        [InlineData("Force", 0, 1, 0, "Force (Y) newton")]
        [InlineData("LinearSpring", 0, 1, 1, "Force (Y) pound-force")]
        [InlineData("LinearDamper", 0, 1, 2, "Force (Y) dyne")]
        [InlineData("Torque", 0, 1, 0, "Torque (Y) newton metre")]
        [InlineData("RotarySpring", 0, 1, 1, "Torque (Y) inch pound-force")]
        [InlineData("RotaryDamper", 0, 1, 2, "Torque (Y) dyne-cm")]
        public void APlotSetUpTitlesItsAxisByWhatItPlots(string _source, int _measurement, int _component, int _unit, string _title)
        {
            DynamicPropertyClass property = _source == "Marker" ? null : CreateProperty(_source);
            // A marker plot set-up is made directly, with its measurement chosen. A property's
            // set-up comes from the property itself.
            GraphPlotDetailsClass details = property == null ? new GraphPlotDetailsClass((MarkerClass)null) { Measurement = _measurement } : property.GetGraphPlotDetailsClass();
            if (property != null)
            {
                // A second call must return the same instance, so changes to the set-up stay with
                // the property.
                Assert.Same(details, property.GetGraphPlotDetailsClass());
            }
            details.Component = _component;
            details.Unit = _unit;

            // The title is the measurement, the component in brackets, then the unit name. The
            // unit names depend on the measurement or load: index 0 is metre for Position but
            // mm/s^2 for Acceleration.
            Assert.Equal(_title, details.GetYAxisTitle());
        }

        [Fact]
        public void APlotSetUpsSymbolAndSamplingStepFollowTheirLists()
        {
            GraphPlotDetailsClass details = new GraphPlotDetailsClass((MarkerClass)null);

            // Index 8 is one past the last symbol and is expected to give None, as index 0 does.
            Assert.Equal("None Circle XCross Diamond Plus Square Star Triangle None", string.Join(" ", Enumerable.Range(0, 9).Select(index => { details.PlotSymbol = index; return details.GetPlotSymbolObject(); })));
            // Likewise, index 5 is one past the steps and is expected to give 1, the first step's
            // value.
            Assert.Equal("1 2 5 10 50 1", string.Join(" ", Enumerable.Range(0, 6).Select(index => { details.Frequency = index; return details.GetFrequencyValue(); })));
        }

        [Theory]
        [InlineData("2.5", true, true, true)]
        [InlineData("0", false, true, true)]
        [InlineData("-0.5", false, true, false)]
        [InlineData("", false, false, false)]
        public void TheNumberValidatorsAcceptWhatTheirNamesSay(string _input, bool _positive, bool _number, bool _nonNegative)
        {
            // The empty string fails all three checks. Zero is a number and non-negative but not
            // positive. -0.5 is only a number.
            Assert.Equal(new[] { _positive, _number, _nonNegative },
                new[] { InventorButton.ValidatePositiveFloatInput(_input), InventorButton.ValidateFloatInput(_input), InventorButton.ValidateNonNegativeFloatInput(_input) });
        }

        [Fact]
        public void DegreesBecomeRadiansAndNumberTextIsInvariant()
        {
            // The comparison is to 12 decimal places.
            Assert.Equal(Math.PI / 2, InventorButton.ConvertDegreeToRadians(90), 12);
            CultureInfo culture = Thread.CurrentThread.CurrentCulture;
            try
            {
                // German formatting uses a comma for decimals, so "1234.5" shows that the text
                // ignores the thread's culture.
                Thread.CurrentThread.CurrentCulture = new CultureInfo("de-DE");
                Assert.Equal("1234.5", InventorButton.GetValidString(1234.5));
            }
            finally
            {
                // Restores the culture even when the assertion fails, so later tests on this
                // thread keep their formatting.
                Thread.CurrentThread.CurrentCulture = culture;
            }
        }

        /// <summary>
        /// A grounded base; an arm, its part axes x, y, z along the assembly's y, z, x, 10 cm along
        /// x, mass centre (1, 2, 3) cm in part space; a constraint of each kind between them
        /// (assembly space, cm). Mate:11 and Mate:13 are on a work plane and a work point of the
        /// assembly.
        /// </summary>
        private static AssemblyDocument CreateAssembly()
        {
            AssemblyDocument document = new AssemblyDocument("Model.iam");
            AssemblyConstraints constraints = document.ComponentDefinition.Constraints;
            ComponentOccurrences occurrences = document.ComponentDefinition.Occurrences;
            // Base and arm share these mass properties: 2 kg, centred at (1, 2, 3) cm.
            MassProperties mass = new MassProperties(2, P(1, 2, 3), 100, 200, 300, 10, 20, 30);
            ComponentOccurrence b = occurrences.Add("Base:1", new PartDocument("Base.ipt", mass), new Matrix());
            b.Grounded = true;
            Matrix armPosition = new Matrix();
            // The cells are written row by row, with the axes as columns. Part x maps to (0, 1,
            // 0), y to (0, 0, 1) and z to (1, 0, 0), and the last column is the 10 cm shift along
            // x.
            double[] cells = { 0, 0, 1, 10, 1, 0, 0, 0, 0, 1, 0, 0, 0, 0, 0, 1 };
            armPosition.PutMatrixData(ref cells);
            ComponentOccurrence a = occurrences.Add("Arm:1", new PartDocument("Arm.ipt", mass), armPosition);

            Face basePlane = new Face(new Plane(P(0, 0, 0), U(0, 0, 1))), baseCylinder = new Face(new Cylinder(P(0, 0, 0), U(1, 0, 0), 1));
            WorkAxis baseAxis = new WorkAxis(new Line(P(0, 0, 0), U(1, 0, 0)));
            WorkPoint basePoint = new WorkPoint(P(0, 0, 5));
            Edge baseCircle = new Edge(new Circle(P(0, 0, 0), U(0, 0, 1), 1)), armCircle = new Edge(new Circle(P(10, 0, 2), U(0, 0, 1), 1));
            Face armPlane = new Face(new Plane(P(12, 1, 2), U(0, 0, -1))), armCylinder = new Face(new Cylinder(P(15, 0, 0), U(1, 0, 0), 1));
            Face armSphere = new Face(new Sphere(P(11, 2, 3), 1));
            WorkPlane armWorkPlane = new WorkPlane(new Plane(P(10, 0, 7), U(1, 0, 0)));
            Parameter none = new Parameter("0 mm", 0);
            // The base is always the first entity and the arm the second. This is why each test
            // reads the arm's marker as Entity2MarkerClass.
            Action<string, object, object> mate = (name, one, two) => constraints.Add(new MateConstraint(name, one, b, two, a, none));

            mate("Mate:1", basePlane, armPlane);
            mate("Mate:2", baseAxis, armCylinder);
            constraints.Add(new FlushConstraint("Flush:1", baseCylinder, b, new Face(new Cone(P(10, 2, 3), U(0, 1, 0), 1, 0.2)), a, none));
            mate("Mate:3", basePoint, armSphere);
            mate("Mate:4", new Edge(new LineSegment(P(0, 0, 0), P(0, 0, 1))), new WorkPoint(P(13, 4, 5)));
            mate("Mate:5", basePoint, new Edge(new LineSegment(P(10, 1, 1), P(10, 1, 4))));
            mate("Mate:6", basePlane, armSphere);
            mate("Mate:7", new Face(new Sphere(P(0, 0, 5), 1)), armWorkPlane);
            mate("Mate:8", basePlane, new WorkAxis(new Line(P(11, 1, 1), U(6, 2, 3))));
            mate("Mate:9", baseAxis, armWorkPlane);
            constraints.Add(new InsertConstraint("Insert:1", baseCircle, b, armCircle, a, none));
            constraints.Add(new InsertConstraint("Insert:2", new Edge(new Arc3d(P(0, 0, 0), U(1, 0, 0), 2, 0, Math.PI)), b, new Edge(new Arc3d(P(10, 3, 0), U(1, 0, 0), 2, 0, Math.PI)), a, none));
            constraints.Add(new AngleConstraint("Angle:1", basePlane, b, new Face(new Plane(P(10, 0, 0), U(0, 0, 1)), true), a, new Parameter("30 deg", Math.PI / 6)));
            constraints.Add(new TangentConstraint("Tangent:1", baseCylinder, b, armCylinder, a, none));
            mate("Mate:10", baseCircle, armCircle);
            // A null occurrence means the entity belongs to the assembly itself. This leaves
            // Mate:11 and Mate:13 with no first occurrence and no first-marker node.
            constraints.Add(new MateConstraint("Mate:11", new WorkPlane(new Plane(P(0, 0, 0), U(0, 0, 1))), null, armPlane, a, none));
            mate("Mate:12", baseCylinder, new WorkAxis(new Line(P(10, 0, 0), U(1, 0, 0))));
            constraints.Add(new MateConstraint("Mate:13", new WorkPoint(P(0, 0, 5)), null, armSphere, a, none));
            return document;
        }

        /// <summary>
        /// Each call builds a new document, so tests that change joints or markers do not affect
        /// one another.
        /// </summary>
        private static TestHost Host() => new TestHost(true, CreateAssembly());

        private static Point P(double _x, double _y, double _z) => new Point(_x, _y, _z);

        private static UnitVector U(double _x, double _y, double _z) => new UnitVector(_x, _y, _z);

        /// <summary>
        /// Single throws if the name is absent or used twice.
        /// </summary>
        private static ConstraintClass Joint(MotionSessionClass _session, string _name) => _session.ConstraintClassList.Single(joint => joint.JointName == _name);

        /// <summary>
        /// Reads the labels under the occurrence's "Markers" folder, in tree order.
        /// </summary>
        private static IEnumerable<string> MarkerLabels(OccurrenceClass _occurrence) => TestHost.Child(_occurrence.BrowserNode, "Markers").BrowserNodes.Select(node => node.BrowserNodeDefinition.Label);

        /// <summary>
        /// Rewrites each number to six significant digits: 3.14159265 becomes 3.14159, and
        /// 1.5707963 becomes 1.5708. Text around the numbers, signs included, is kept.
        /// </summary>
        private static string Numbers(string _text) => m_number.Replace(_text, match => double.Parse(match.Value, CultureInfo.InvariantCulture).ToString("G6", CultureInfo.InvariantCulture));

        /// <summary>
        /// Rounding to six places turns a tiny error such as 6E-17 into 0. Adding 0.0 turns -0 into
        /// 0, so "-0" never appears. "R" writes the rounded value exactly before Numbers shortens
        /// it.
        /// </summary>
        private static string Values(params double[] _values) => Numbers(string.Join(" ", _values.Select(value => (Math.Round(value, 6) + 0.0).ToString("R", CultureInfo.InvariantCulture))));

        /// <summary>
        /// Engine arrays are passed here as Array and must really be double[], or the cast throws.
        /// </summary>
        private static string Values(Array _values) => Values((double[])_values);

        /// <summary>
        /// A data property on no joint by its class's name (free length 25 mm).
        /// </summary>
        private static DynamicPropertyClass CreateProperty(string _kind)
        {
            // Finds the class by name in the assembly that defines DynamicPropertyClass and passes
            // null as the single constructor argument. A misspelt kind makes GetType return null,
            // so the test fails.
            DynamicPropertyClass property = (DynamicPropertyClass)Activator.CreateInstance(typeof(DynamicPropertyClass).Assembly.GetType("INMotion2011Project." + _kind + "PropertyClass"), new object[] { null });
            if (property is LinearSpringPropertyClass spring)
            {
                // The free length is 25, which the spring equations show as 0.025 m.
                spring.FreeLength = 25;
            }
            return property;
        }

        /// <summary>
        /// Runs the session's simulation and returns the engine model it built.
        /// </summary>
        private static CSMAssembly Simulate(MotionSessionClass _session)
        {
            _session.Simulate();
            // Single requires the simulation to have built exactly one engine assembly.
            return _session.CADSMClass.Assemblies.Single();
        }

        /// <summary>
        /// Joint, type, identifiers: engine joint, its markers (I, J: MarkerI, MarkerJ; on a part
        /// after its name), and a planar offset (m) or an angle (rad).
        /// </summary>
        private static string Describe(ConstraintClass _joint)
        {
            CSMJoint engineJoint = (CSMJoint)_joint.CADSMJointObject;
            // The replacements run in order. A marker name such as Assembly/Arm:1/Mate:1:MarkerJ
            // shortens to Arm:1/J. "CSMPlanarJoint " loses "CSM", then "Joint " becomes a space,
            // leaving "Planar".
            string text = _joint.JointName + " " + _joint.JointType + " " + _joint.JointIdentifier1 + " " + _joint.JointIdentifier2 + ": "
                + (engineJoint.GetType().Name + " " + engineJoint.MarkerI + " " + engineJoint.MarkerJ).Replace("Assembly/", "").Replace(_joint.JointName + ":", "").Replace("Marker", "").Replace("CSM", "").Replace("Joint ", " ");
            // Only planar joints give an offset and only angle joints give an angle. Other joints
            // add nothing, and the value is rounded to four places.
            double? value = (engineJoint as CSMPlanarJoint)?.Offset ?? (engineJoint as CSMAngleJoint)?.Angle;
            return text + (value == null ? "" : " " + Math.Round(value.Value, 4).ToString(CultureInfo.InvariantCulture));
        }

        /// <summary>
        /// A drawn line's start and unit direction.
        /// </summary>
        private static string Axis(LineGraphics _line)
        {
            // CoordinateSet counts from 1. The line runs from its first point to its second.
            Point start = _line.CoordinateSet[1], end = _line.CoordinateSet[2];
            // Dividing by the length makes the result independent of how long the axes are drawn.
            // A zero-length line would give NaN.
            double length = Math.Sqrt(Math.Pow(end.X - start.X, 2) + Math.Pow(end.Y - start.Y, 2) + Math.Pow(end.Z - start.Z, 2));
            return Values(start.X, start.Y, start.Z, (end.X - start.X) / length, (end.Y - start.Y) / length, (end.Z - start.Z) / length);
        }
    }
}
