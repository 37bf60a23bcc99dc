using System;
using Inventor;
using INMotion2011Project;

namespace ExampleHost
{
    /// <summary>
    /// A short host program that does the host's part and no more: a main window, the stand-in
    /// application with one small assembly built in code, the add-in server activated on start
    /// and deactivated on exit.
    /// </summary>
    public static class Program
    {
        [STAThread]
        public static void Main()
        {
            System.Windows.Forms.Form mainWindow = new System.Windows.Forms.Form();
            mainWindow.Text = "Host example";

            Inventor.Application application = new Inventor.Application();
            application.MainFrameHWND = (int)mainWindow.Handle;
            application.ActiveDocument = CreateAssembly(application.TransientGeometry);

            StandardAddInServer addInServer = new StandardAddInServer();
            addInServer.Activate(new ApplicationAddInSite(application), true);
            System.Windows.Forms.Application.Run(mainWindow);
            addInServer.Deactivate();
        }

        /// <summary>
        /// A grounded base; a crank joined to it by an insert constraint between two circular
        /// edges about the Z axis; a slider mated flat on the base's top face. Lengths in cm.
        /// </summary>
        public static AssemblyDocument CreateAssembly(TransientGeometry _transientGeometry)
        {
            AssemblyDocument assemblyDocument = new AssemblyDocument("Example.iam");
            AssemblyComponentDefinition definition = assemblyDocument.ComponentDefinition;
            UnitVector up = _transientGeometry.CreateUnitVector(0, 0, 1);
            UnitVector down = _transientGeometry.CreateUnitVector(0, 0, -1);

            PartDocument basePart = new PartDocument("Base.ipt", new MassProperties(8, _transientGeometry.CreatePoint(10, 0, -1), 900, 2500, 3300, 0, 0, 0));
            ComponentOccurrence baseOccurrence = definition.Occurrences.Add("Base:1", basePart, _transientGeometry.CreateMatrix());
            baseOccurrence.Grounded = true;

            PartDocument crankPart = new PartDocument("Crank.ipt", new MassProperties(1, _transientGeometry.CreatePoint(3, 0, 0.5), 2, 30, 31, 0, 0, 0));
            ComponentOccurrence crankOccurrence = definition.Occurrences.Add("Crank:1", crankPart, _transientGeometry.CreateMatrix());

            PartDocument sliderPart = new PartDocument("Slider.ipt", new MassProperties(2, _transientGeometry.CreatePoint(0, 0, 1), 5, 5, 5, 0, 0, 0));
            Matrix sliderPosition = _transientGeometry.CreateMatrix();
            sliderPosition.SetTranslation(_transientGeometry.CreateVector(15, 0, 0), false);
            ComponentOccurrence sliderOccurrence = definition.Occurrences.Add("Slider:1", sliderPart, sliderPosition);

            Edge baseHole = new Edge(new Circle(_transientGeometry.CreatePoint(0, 0, 0), up, 1));
            Edge crankPin = new Edge(new Circle(_transientGeometry.CreatePoint(0, 0, 0), up, 1));
            definition.Constraints.Add(new InsertConstraint("Insert:1", baseHole, baseOccurrence, crankPin, crankOccurrence, new Parameter("0 mm", 0)));

            Face baseTop = new Face(new Plane(_transientGeometry.CreatePoint(15, 0, 0), up));
            Face sliderBottom = new Face(new Plane(_transientGeometry.CreatePoint(15, 0, 0), down));
            definition.Constraints.Add(new MateConstraint("Mate:1", baseTop, baseOccurrence, sliderBottom, sliderOccurrence, new Parameter("0 mm", 0)));

            return assemblyDocument;
        }
    }
}
