/*
 * Runs a finite-element calculation for a panel by writing text input files, starting executables
 * from the Z88 folder beside the assembly and collecting their output per load combination. Start
 * raises the cleared and started events, runs BackgroundWorkerDoWork on a BackgroundWorker and
 * pumps Windows messages until the worker stops; the worker reads FPAFEM.cfg and then calls
 * Calculate. Calculate imports the project, writes a superelement description, runs z88n.exe and
 * builds node, element, load, material and parameter files from the resulting z88i1.txt, with one
 * set per load combination. For each combination those files are copied over the fixed input
 * names, z88r.exe or z88thermo.exe runs, and the results are copied into an lcN folder, where
 * GetReactionForcesZ88 later reads support reactions. The node, element, boundary-condition and
 * mesh-setting fields are filled in this order, so each later step depends on the earlier ones
 * having run.
 */
#region Using directives

using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using System.Diagnostics;
using System.Reflection;
using System.ComponentModel;
using System.Threading;
using System.Windows.Forms;
using System.Globalization;

using GeoLib;


#endregion

namespace SellaVia.Z88
{
    /// <summary>
    /// Keeps the state of the last run between calls: after a run, Nodelist, Boundaryconditions and
    /// analyseTypeOfLC still describe it, which GetReactionForcesZ88 needs, and the next Start
    /// overwrites them. Start sets isBusy and clears isCanceled, and
    /// BackgroundWorkerRunWorkerCompleted clears isBusy and isCleared; IsSuccessful is computed
    /// from these three flags only.
    /// </summary>
    public class Z88Calculation : IZ88Calculation, INotifyPropertyChanged
    {
        #region Members attribut from IZ88Calculation interface

        /// <summary>
        /// Holds one entry per load combination, where index i stands for combination i + 1 and for
        /// the result folder "lc{i+1}". Calculate refills it with Linear for every combination,
        /// InitTempBoundarycondition switches an entry to Thermal when it writes z88ti2.lcN for
        /// that combination, and both the solver loop and GetReactionForcesZ88 choose their file
        /// names from it.
        /// </summary>
        private List<EAnalysisType> analyseTypeOfLC=new List<EAnalysisType>();

        #endregion

        #region Properties from IZ88Calculation interface

        /// <summary>
        /// Hands out the live list, not a copy. Calculate clears and refills whatever list the
        /// field holds at the start of each run, so the contents of a list set here before Start
        /// are replaced. GetReactionForcesZ88 indexes it with loadcombinationNr − 1, so a
        /// combination number beyond its length throws there.
        /// </summary>
        public List<EAnalysisType> AnalyseTypeOfLC {
            get { return this.analyseTypeOfLC; }
            set { this.analyseTypeOfLC = value; }
        }
        
        #endregion

        #region Constructor / Destructor

        /// <summary>
        /// Konstruktor
        /// </summary>
        public Z88Calculation()
        {
            // z88Path is the Z88 folder beside this assembly. It holds the executables and the
            // template files. Paths are built by string concatenation, so both folders must end
            // with a directory separator.
            z88Path = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);

            z88Path = Path.Combine(z88Path, "Z88") + Path.DirectorySeparatorChar;
            // Until ProjectPath is set, every generated input and output file is written into the
            // Z88 folder itself, where the templates also lie.
            this.projectPath = z88Path;

            // The lists start empty so the properties return a list, not null, before the first
            // run; InitBoundaryConditions clears and refills nodelist, boundaryconditions and
            // elementList on every run.
            this.nodelist = new List<Z88Node>();
            this.boundaryconditions = new List<Z88BoundaryConditon>();
            this.elementList = new List<Z88Element>();
            // nodePts is rebuilt by GetPointsOfSuperNet, and z88nodes is filled by the
            // CreateSuperElement methods and emptied again by WriteZ88Ni, so both hold scratch
            // state of a single mesh build.
            this.nodePts = new C2DPointSet();
            this.z88nodes = new List<Z88Node>();

            // The worker must report progress and accept cancellation: ReportProgress and
            // CancelAsync throw InvalidOperationException when these two flags are false. Its
            // ProgressChanged and RunWorkerCompleted events are raised through the synchronization
            // context of the thread that calls RunWorkerAsync, which is why Start keeps processing
            // messages while it waits.
            backgroundWorker = new BackgroundWorker();
            this.backgroundWorker.WorkerReportsProgress = true;
            this.backgroundWorker.WorkerSupportsCancellation = true;
            this.backgroundWorker.DoWork +=
              new DoWorkEventHandler(this.BackgroundWorkerDoWork);
            this.backgroundWorker.ProgressChanged +=
              new ProgressChangedEventHandler(this.BackgroundWorkerProgressChanged);
            this.backgroundWorker.RunWorkerCompleted +=
              new RunWorkerCompletedEventHandler(this.BackgroundWorkerRunWorkerCompleted);
        }

        #endregion

        #region Properties for Calculation

        /// <summary>
        /// Every generated name is appended to this string, for example "proj/" plus "z88i1.txt";
        /// Calculate, the Init methods, the solver starters and GetReactionForcesZ88 all read it at
        /// call time, so changing it during a run splits the files between two folders.
        /// </summary>
        public string ProjectPath {
            get { return projectPath; }
            set { projectPath = value; }
        }

        /// <summary>
        /// Filled by InitBoundaryConditions with each imported condition that found a node, after
        /// its NodeNr and FreedomIndex were set; GetReactionForcesZ88 searches this list for Flag 2
        /// entries to decide which output columns it reads.
        /// </summary>
        public List<Z88BoundaryConditon> Boundaryconditions
        {
            get { return boundaryconditions; }
        }

        /// <summary>
        /// Holds the nodes in the order they appear in z88i1.txt. The element reader and
        /// GetReactionForcesZ88 look a node up by number as Nodelist[number − 1], so a list set
        /// here must keep that order with numbers 1 to n.
        /// </summary>
        public List<Z88Node> Nodelist {
            get { return nodelist; }
            set { nodelist = value; }
        }

        /// <summary>
        /// Calculate replaces this with a fresh Z88ImportDaten on every run, built for the element
        /// type read from FPAFEM.cfg, so a value set here is only seen by code that runs before the
        /// next Calculate.
        /// </summary>
        public Z88ImportDaten ImpDaten {
            get { return impDaten; }
            set { impDaten = value; }
        }

        #endregion

        #region Methods from IZ88Calculation interface

        /// <summary>
        /// Get busy state as a boolean
        /// </summary>
        public bool IsBusy
        {
            // True from the moment Start accepts a run until BackgroundWorkerRunWorkerCompleted
            // runs; Start uses it to refuse a second run while one is in progress.
            get
            {
                return isBusy;
            }
        }

        /// <summary>
        /// Return true if calculation was successful
        /// </summary>
        public bool IsSuccessful
        {
            get
            {
                // Start calls Clear, which sets isCleared, and only the completion handler resets
                // it, so a run in progress or one that ended through Cancel reports false. Before
                // the first Start all three flags are false, so this also reports true then.
                if (isCanceled == false && isCleared == false && IsBusy == false)
                    return true;
                else
                    return false;
            }
        }

        /// <summary>
        /// Start calculation.
        /// </summary>
        public void Start()
        {
            try
            {
                // A call while a run is in progress returns at once without raising any event.
                if (IsBusy == true)
                {
                    return;
                }

                // The caller's culture is stored so BackgroundWorkerDoWork can give the worker
                // thread the same CurrentCulture and CurrentUICulture, and parsing or formatting
                // without an explicit culture then behaves as on the calling thread.
                this.cultureInfo = System.Threading.Thread.CurrentThread.CurrentCulture;

                // isBusy is set before Clear and fireStarted, so a listener that calls Start from
                // its Cleared or Started handler is turned away by the check above.
                this.isBusy = true;
                this.isCanceled = false;
                // Clear raises Cleared only when isCleared is false, which is the state the
                // completion handler leaves behind, so each run raises it once.
                this.Clear();

                fireStarted();

                // RunWorkerAsync returns at once; the loop below makes Start block until the
                // worker ends. Application.DoEvents processes pending messages, so when Start runs
                // on a Windows Forms UI thread the ProgressChanged and RunWorkerCompleted handlers
                // can run while it waits.
                this.backgroundWorker.RunWorkerAsync();
                while (this.backgroundWorker.IsBusy)
                {
                    if (!this.backgroundWorker.CancellationPending)
                    {
                        Application.DoEvents();
                    }
                    else
                    {
                        // Once Cancel has been called the loop stops waiting, so Start can return
                        // while the worker is still finishing its current step; IsBusy stays true
                        // until the completion handler runs.
                        System.Diagnostics.Debug.WriteLine("CancellationPending = TRUE");
                        break;
                    }
                }
            }
            catch (System.Exception ex)
            {
                string s = String.Format("Unexpected Exception in Z88Calculation::Start: {0}", ex.Message);
                System.Diagnostics.Trace.WriteLine(s, "Z88Calculation");
                // Most catch blocks in the class follow this pattern: the new exception carries
                // the original message after its own prefix and takes the original's
                // InnerException as its inner exception, so each level an error passes through
                // adds one prefix to the text.
                throw new System.Exception(s, ex.InnerException);
            }
            
        }

        /// <summary>
        /// Cancel in progres calculation.
        /// </summary>
        public void Cancel()
        {
            // Acts at most once per run and only while the worker runs; called afterwards, as
            // GetReactionForcesZ88 may do, it changes nothing. CancelAsync only sets
            // CancellationPending: the worker ends at the next check in BackgroundWorkerDoWork,
            // and ReportProgress(0) tells progress listeners to drop back to zero. Calculate also
            // calls this from the worker thread to end a run that cannot continue.
            if (this.backgroundWorker.IsBusy == true && this.isCanceled == false)
            {
                this.backgroundWorker.CancelAsync();
                this.backgroundWorker.ReportProgress(0);
                this.isCanceled = true;
            }
        }

        /// <summary>
        /// Only the first call after a completed run raises Cleared; further calls are ignored
        /// until BackgroundWorkerRunWorkerCompleted resets isCleared.
        /// </summary>
        public void Clear()
        {
            if (this.isCleared == false)
            {
                this.isCleared = true;
                fireCleared();
            }
        }

        #endregion

        #region Calculation Maintodo

        /// <summary>
        /// Calculation Mainroutine
        /// for doing Calculation
        /// </summary>
        private void Calculate()
        {
            // Runs on the worker thread and performs every step of a run in the order its later
            // steps need; any step that cannot continue calls Cancel and returns, and an exception
            // calls Cancel and is rethrown.
            try
            {
                // Progress starts at the 5 that BackgroundWorkerDoWork already reported and grows
                // by 10 after each stage, giving 15, 25, 35, 45 and 55; the worker then reports 80
                // after the solver loop and 100 at the end.
                double Percentage = 10;
                double PercentageStart = 5;
                // eleType was read from FPAFEM.cfg by InitFemParameter in BackgroundWorkerDoWork
                // just before this call, so the import is built for the configured element type.
                this.impDaten = new Z88ImportDaten(eleType);
                impDaten.Projectpath = this.projectPath;
                // Every impDaten list used below, from LoadCombinationList to the panel polygon
                // and its holes, is read after this call, so the import has to run before any
                // other step.
                impDaten.Import();
                // Each load combination starts as linear; InitTempBoundarycondition, called later,
                // may switch single entries to Thermal, which changes both the solver that runs
                // and the output names saved for that combination.
                analyseTypeOfLC.Clear();
                for (int i = 0; i < impDaten.LoadCombinationList.Count; i++)
                    analyseTypeOfLC.Add(EAnalysisType.Linear); 

                
                // CreateSuperElement returns false for element types without a superelement
                // generator; Cancel then sets CancellationPending, BackgroundWorkerDoWork marks
                // the run as cancelled after this method returns, and no Calculated event follows.
                if (!CreateSuperElement())
                {
                    Cancel();
                    return;
                }
                PercentageStart += Percentage;
                this.backgroundWorker.ReportProgress((int)PercentageStart);

                // NetGenerate deletes any old z88i1.txt first, so when the mesher leaves no result
                // the next step finds no file, returns false and the run is cancelled.
                this.NetGenerate();
                PercentageStart += Percentage;
                this.backgroundWorker.ReportProgress((int)PercentageStart);

                // InitBoundaryConditions also fills nodelist and elementList from z88i1.txt, which
                // every later Init method reads; it returns false for a malformed file or when not
                // every imported boundary condition found a node.
                if (!InitBoundaryConditions())
                {
                    Cancel();
                    return;
                }
                PercentageStart += Percentage;
                this.backgroundWorker.ReportProgress((int)PercentageStart);

                // Runs after the node list exists because it selects nodes by their z, and before
                // the solver loop because it decides which combinations are thermal.
                InitTempBoundarycondition();
                PercentageStart += Percentage;
                this.backgroundWorker.ReportProgress((int)PercentageStart);

                // These four writers read elementList and impDaten only; they write z88i5.lcN,
                // z88Mat.txt with one file per material, z88ELP.txt with z88ELP.lcN for some
                // element types, and z88Int.txt, and none of them reads another's output.
                InitSurfaceLoads();
                InitMaterial();
                this.InitElementParameter();
                this.InitItergrationFile();
                PercentageStart += Percentage;
                this.backgroundWorker.ReportProgress((int)PercentageStart);

                Stopwatch sw = new Stopwatch();
                sw.Start();

                // The template in z88Path is copied over the project's copy on every run; an
                // existing project copy is used only when no template exists, and with neither the
                // run is cancelled.
                string filename=this.projectPath+"z88.dyn";
                string vorlageFilename=this.z88Path+"z88.dyn";
                if ( File.Exists(vorlageFilename))
                    File.Copy(vorlageFilename,filename,true);
                else if(!File.Exists(filename))
                {
                    MessageBox.Show("z88.dyn not found!");
                    Cancel();
                    return;
                }

                filename=this.projectPath+"z88man.txt";
                vorlageFilename = this.z88Path + "z88man.txt";
                // The element type picks which z88man template is copied: types 2 and 13 use
                // z88man_IBFLAG.txt, 18 to 20 use z88man_IPFLAG.txt, 23 and 24 use
                // z88man_IHFLAG.txt, and every other type, 21 and 22 included, keeps the plain
                // z88man.txt.
                switch (this.eleType)
                {
                    case 2:
                    case 13:
                        vorlageFilename = this.z88Path + "z88man_IBFLAG.txt";
                        break;
                    case 18:
                    case 19:
                    case 20:
                        vorlageFilename = this.z88Path + "z88man_IPFLAG.txt";
                        break;
                    case 23:
                    case 24:
                        vorlageFilename = this.z88Path + "z88man_IHFLAG.txt";
                        break;
                    case 21:
                    case 22:
                        break;
                    default:
                        break;
                }
                if ( File.Exists(vorlageFilename))
                    File.Copy(vorlageFilename,filename,true);
                else if(!File.Exists(filename))
                {
                    MessageBox.Show("z88man.txt not found!");
                    Cancel();
                    return;
                }

                // The solvers read fixed file names, so for each combination its lcN files are
                // copied over those names before the solver starts; for the first combination
                // LCPath is "lc1" and z88i2.lc1 becomes z88i2.txt. A missing file skips only that
                // combination after a message, and no lcN result folder is created for it.
                for (int i = 0; i < impDaten.LoadCombinationList.Count; i++)
                {
                    string LCPath = string.Format("lc{0}", i + 1);

                    // InitElementParameter writes z88ELP.lcN only for element types 18, 19, 20, 23
                    // and 24; for the other types no lcN file exists and the z88ELP.txt it wrote
                    // is used unchanged for every combination.
                    filename=this.projectPath+"z88ELP.txt";
                    vorlageFilename = this.projectPath + "z88ELP." + LCPath;
                    if(File.Exists(vorlageFilename))
                        File.Copy(vorlageFilename,filename,true);
                    else if(!File.Exists(filename))
                    {
                        string s = string.Format("z88ELP.txt for Loadcombination {0} not found!", i + 1);
                        MessageBox.Show(s);
                        continue;
                    }
                    
                    // Unlike the other inputs, z88i2 has no fallback to an existing z88i2.txt, so
                    // a file from a previous combination is never reused; InitBoundaryConditions
                    // writes one z88i2.lcN for every combination.
                    filename = this.projectPath + "z88i2.txt";
                    vorlageFilename = this.projectPath + "z88i2." + LCPath;
                    if(File.Exists(vorlageFilename))
                        File.Copy(vorlageFilename, filename, true);
                    else
                    {
                        string s = string.Format("z88i2.txt for Loadcombination {0} not found!", i + 1);
                        MessageBox.Show(s);
                        continue;
                    }
                    
                    // InitSurfaceLoads writes a z88i5.lcN for every combination, even when it
                    // holds only a zero count, so the fallback to an existing z88i5.txt applies
                    // only when that file is missing.
                    filename = this.projectPath + "z88i5.txt";
                    vorlageFilename = this.projectPath + "z88i5." + LCPath;
                    if(File.Exists(vorlageFilename))
                        File.Copy(vorlageFilename, filename, true);
                    else if(!File.Exists(filename))
                    {
                        string s = string.Format("z88i5.txt for Loadcombination {0} not found!", i + 1);
                        MessageBox.Show(s);
                        continue;
                    }

                    // Only a combination marked Thermal needs z88ti2, and
                    // InitTempBoundarycondition writes z88ti2.lcN exactly for those combinations.
                    if (analyseTypeOfLC[i] == EAnalysisType.Thermal)
                    {
                        filename = this.projectPath + "z88ti2.txt";
                        vorlageFilename = this.projectPath + "z88ti2." + LCPath;
                        if (File.Exists(vorlageFilename))
                            File.Copy(vorlageFilename, filename, true);
                        else
                        {
                            string s = string.Format("z88ti2.txt for Loadcombination {0} not found!", i + 1);
                            MessageBox.Show(s);
                            continue;
                        }
                    }

                    // SolverStarten and ThemoSolverStarten block until their executable exits; an
                    // error they read from the solver log is thrown and ends the whole loop
                    // through the catch below, not just this combination.
                    if (analyseTypeOfLC[i] == EAnalysisType.Linear)
                    {
                        this.SolverStarten();
                    }
                    else if(analyseTypeOfLC[i]==EAnalysisType.Thermal)
                    {
                        // z88man_th is copied only for thermal combinations, from the Z88 folder,
                        // with the same fallback to an existing project copy as z88.dyn.
                        filename = this.projectPath + "z88man_th.txt";
                        vorlageFilename = this.z88Path + "z88man_th.txt";
                        if (File.Exists(vorlageFilename))
                            File.Copy(vorlageFilename, filename, true);
                        else if (!File.Exists(filename))
                        {
                            MessageBox.Show("z88man_th.txt not found!");
                            continue;
                        }
                        this.ThemoSolverStarten();
                    }

                    // Results are kept per combination in a subfolder named like "lc1" under
                    // projectPath, created when missing; files already in it are overwritten.
                    string strPath = this.projectPath + LCPath;
                    if(!Directory.Exists(strPath))
                        Directory.CreateDirectory(strPath);
                    strPath += Path.DirectorySeparatorChar;
                    string z88O0 = this.projectPath + "z88O0.txt";
                    string z88O1 = this.projectPath + "z88O1.txt";
                    string z88O2 = this.projectPath + "z88O2.txt";
                    string z88O3 = this.projectPath + "z88O3.txt";
                    string z88O4 = this.projectPath + "z88O4.txt";
                    string z88O0Out = strPath + "z88O0.txt";
                    string z88O1Out = strPath + "z88O1.txt";
                    string z88O2Out = strPath + "z88O2.txt";
                    string z88O3Out = strPath + "z88O3.txt";
                    string z88O4Out = strPath + "z88O4.txt";
                    // A thermal combination saves z88TO0 to z88TO4 instead of z88O0 to z88O4, plus
                    // z88O0.txt and z88TO5 to z88TO8, so lc2 thermal ends with z88O0.txt and
                    // z88TO0.txt to z88TO8.txt. File.Copy throws FileNotFoundException when the
                    // solver left one of them out, and that exception ends the run.
                    if (analyseTypeOfLC[i] == EAnalysisType.Thermal)
                    {
                        z88O0 = this.projectPath + "z88TO0.txt";
                        z88O1 = this.projectPath + "z88TO1.txt";
                        z88O2 = this.projectPath + "z88TO2.txt";
                        z88O3 = this.projectPath + "z88TO3.txt";
                        z88O4 = this.projectPath + "z88TO4.txt";
                        z88O0Out = strPath + "z88TO0.txt";
                        z88O1Out = strPath + "z88TO1.txt";
                        z88O2Out = strPath + "z88TO2.txt";
                        z88O3Out = strPath + "z88TO3.txt";
                        z88O4Out = strPath + "z88TO4.txt";
                        string z88O0Th = this.projectPath + "z88O0.txt";
                        string z88O5Th = this.projectPath + "z88TO5.txt";
                        string z88O6Th = this.projectPath + "z88TO6.txt";
                        string z88O7Th = this.projectPath + "z88TO7.txt";
                        string z88O8Th = this.projectPath + "z88TO8.txt";
                        string z88O0ThOut = strPath + "z88O0.txt";
                        string z88O5ThOut = strPath + "z88TO5.txt";
                        string z88O6ThOut = strPath + "z88TO6.txt";
                        string z88O7ThOut = strPath + "z88TO7.txt";
                        string z88O8ThOut = strPath + "z88TO8.txt";
                        File.Copy(z88O0Th, z88O0ThOut, true);
                        File.Copy(z88O5Th, z88O5ThOut, true);
                        File.Copy(z88O6Th, z88O6ThOut, true);
                        File.Copy(z88O7Th, z88O7ThOut, true);
                        File.Copy(z88O8Th, z88O8ThOut, true);
                    }
                    // These five copies run for both analysis types with the names chosen above;
                    // GetReactionForcesZ88 later reads z88O4.txt, or z88TO6.txt and z88TO3.txt for
                    // thermal combinations, from this folder.
                    File.Copy(z88O0, z88O0Out, true);
                    File.Copy(z88O1, z88O1Out, true);
                    File.Copy(z88O2, z88O2Out, true);
                    File.Copy(z88O3, z88O3Out, true);
                    File.Copy(z88O4, z88O4Out, true);
                }

                sw.Stop();

            }
            catch(System.Exception ex)
            {
                // Cancel is called before rethrowing, so CancellationPending is set even though
                // the exception already ends BackgroundWorkerDoWork.
                string s = string.Format("Unexpected Exception in Z88Calculation::Caculate: {0}", ex.Message);
                System.Diagnostics.Trace.WriteLine(s, "Z88Calculation");
                Cancel();
                throw new System.Exception(s, ex.InnerException);
            }
        }

        /// <summary>
        /// Runs on a thread-pool thread and checks CancellationPending between its stages, because
        /// Cancel only sets that flag and cannot interrupt a stage.
        /// </summary>
        protected void BackgroundWorkerDoWork(
            object sender, DoWorkEventArgs e)
        {
            try
            {
                // The first report of 5 arrives before any work is done; Calculate continues
                // counting from 5.
                this.backgroundWorker.ReportProgress(5);
                // Applies the culture Start captured, so double.Parse, ToString and string.Format
                // calls without an explicit culture behave as on the calling thread.
                Thread.CurrentThread.CurrentCulture = this.cultureInfo;
                Thread.CurrentThread.CurrentUICulture = this.cultureInfo;

                if (this.backgroundWorker.CancellationPending == true)
                {
                    // Set the e.Cancel flag so that the WorkerCompleted event
                    // knows that the process was canceled.
                    e.Cancel = true;
                    return;

                }

                // Reads FPAFEM.cfg before Calculate so eleType, meshWidth, meshThick and sSolver
                // are set when Calculate needs them; CreateSuperElement reads the file once more
                // later.
                InitFemParameter();

                if (this.backgroundWorker.CancellationPending == true)
                {
                    // Set the e.Cancel flag so that the WorkerCompleted event
                    // knows that the process was canceled.
                    e.Cancel = true;
                    return;

                }

                this.Calculate();
                // Eighty is reported after the solver loop even when Calculate ended through
                // Cancel; the check below then marks the run as cancelled.
                this.backgroundWorker.ReportProgress(80);

                // If the process was canceled.
                if (this.backgroundWorker.CancellationPending == true)
                {
                    // Set the e.Cancel flag so that the WorkerCompleted event
                    // knows that the process was cancelled.
                    e.Cancel = true;
                    return;

                }

                // Report 100% completion on normal end.
                this.backgroundWorker.ReportProgress(100);
            }
            catch (System.Exception ex)
            {
                string s = String.Format("Unexpected Exception in Z88Calculation::BackgroundWorkerDoWork: {0}", ex.Message);
                System.Diagnostics.Trace.WriteLine(s, "Z88Calculation");
                // An exception leaving this method is caught by BackgroundWorker and handed to
                // BackgroundWorkerRunWorkerCompleted as e.Error, so it does not reach Start
                // directly.
                throw new System.Exception(s, ex.InnerException);
            }
        }

        /// <summary>
        /// Forwards the worker's progress unchanged to listeners registered through attach; it runs
        /// where BackgroundWorker raises ProgressChanged, on the starting thread when that thread
        /// has a synchronization context.
        /// </summary>
        private void BackgroundWorkerProgressChanged(
            object sender, ProgressChangedEventArgs e)
        {
            // This event is fired after the Process calls the 
            // ReportsProgress method.
            fireProgressChanged(e);
        }

        /// <summary>
        /// Ends every run, whether it finished, was cancelled or failed.
        /// </summary>
        private void BackgroundWorkerRunWorkerCompleted(
            object sender, RunWorkerCompletedEventArgs e)
        {
            // Both flags are reset before anything else so a failed run still leaves the object
            // ready for the next Start; isCanceled keeps its value, so IsSuccessful stays false
            // after a cancelled run until Start resets it.
            this.isBusy = false;
            this.isCleared = false;

            // The background process is complete. We need to inspect
            // our response to see if an error occurred, a cancel was
            // requested or if we completed successfully.  
            if (e.Error != null)
            {
                // The worker's exception is rethrown here with its message and inner exception, on
                // the thread that raises RunWorkerCompleted; listeners receive no Calculated event
                // in that case.
                throw new System.Exception(e.Error.Message, e.Error.InnerException);
            }

            // Calculated fires only for a run that ended without error and without e.Cancel set in
            // BackgroundWorkerDoWork.
            if (e.Cancelled == false)
                fireCalculated();
        }


        #endregion
        #region AttachDetach

        /// <summary>
        /// Subscribes the client once for each listener interface it implements, so one object can
        /// receive any mix of the four events. Calling attach twice for the same client subscribes
        /// it twice, and each event then reaches it twice. The result is always true.
        /// </summary>
        public bool attach(IZ88CalculationServiceListener client)
        {
            IZ88CalculationCalculatedListener asCalculated = client as IZ88CalculationCalculatedListener;
            if (asCalculated != null)
                CalculatedEvent += new CalculatedEventHandler(asCalculated.OnCalculated);

            IZ88CalculationStartedListener asStarted = client as IZ88CalculationStartedListener;
            if (asStarted != null)
                StartedEvent += new EventHandler(asStarted.OnStarted);

            IZ88CalculationClearedListener asCleared = client as IZ88CalculationClearedListener;
            if (asCleared != null)
                ClearedEvent += new EventHandler(asCleared.OnCleared);

            IZ88CalculationProgressChangedListener asProgressChanged = client as IZ88CalculationProgressChangedListener;
            if (asProgressChanged != null)
                ProgressChangedEvent += new ProgressChangedEventHandler(asProgressChanged.OnProgressChanged);


            return true;
        }

        /// <summary>
        /// Each new delegate compares equal to the one added in attach because target and method
        /// match, so each -= removes one earlier subscription per interface; detaching a client
        /// that was never attached changes nothing. The result is always true.
        /// </summary>
        public bool detach(IZ88CalculationServiceListener client)
        {
            IZ88CalculationCalculatedListener asCalculated = client as IZ88CalculationCalculatedListener;
            if (asCalculated != null)
                CalculatedEvent -= new CalculatedEventHandler(asCalculated.OnCalculated);

            IZ88CalculationStartedListener asStarted = client as IZ88CalculationStartedListener;
            if (asStarted != null)
                StartedEvent -= new EventHandler(asStarted.OnStarted);

            IZ88CalculationClearedListener asCleared = client as IZ88CalculationClearedListener;
            if (asCleared != null)
                ClearedEvent -= new EventHandler(asCleared.OnCleared);

            IZ88CalculationProgressChangedListener asProgressChanged = client as IZ88CalculationProgressChangedListener;
            if (asProgressChanged != null)
                ProgressChangedEvent -= new ProgressChangedEventHandler(asProgressChanged.OnProgressChanged);

            return true;
        }

        #endregion

        #region EventHandling

        /// <summary>
        /// Signature of CalculatedEvent; all four events are private, so outside code reaches them
        /// only through attach and detach.
        /// </summary>
        private delegate void CalculatedEventHandler(object sender, EventArgs e);

        public event PropertyChangedEventHandler PropertyChanged;
        private event CalculatedEventHandler CalculatedEvent;
        private event ProgressChangedEventHandler ProgressChangedEvent;
        private event EventHandler StartedEvent;
        private event EventHandler ClearedEvent;

        /// <summary>
        /// These three flags drive IsBusy, IsSuccessful and the once-per-run behaviour of Cancel
        /// and Clear.
        /// </summary>
        protected BackgroundWorker backgroundWorker;
        protected bool isBusy = false;
        protected bool isCleared = false;
        protected bool isCanceled = false;

        /// <summary>
        /// impDaten is replaced by every Calculate, z88Path is fixed by the constructor, and
        /// cultureInfo stays null until the first Start.
        /// </summary>
        private Z88ImportDaten impDaten;
        private readonly string z88Path;
        private string projectPath;
        private CultureInfo cultureInfo = null;

        /// <summary>
        /// Each fire method checks for subscribers first because invoking an event without any
        /// would throw NullReferenceException; fireStarted and fireCleared run on the thread that
        /// called Start, the other two inside the worker's event handlers.
        /// </summary>
        protected void fireProgressChanged(ProgressChangedEventArgs e)
        {
            if (ProgressChangedEvent != null)
                ProgressChangedEvent(this, e);
        }

        protected void fireCleared()
        {
            if (ClearedEvent != null)
                ClearedEvent(this, EventArgs.Empty);
        }

        protected void fireStarted()
        {
            if (StartedEvent != null)
                StartedEvent(this, EventArgs.Empty);
        }

        protected void fireCalculated()
        {
            if (CalculatedEvent != null)
                CalculatedEvent(this, EventArgs.Empty);
        }

        #endregion

        #region Projectpath

        private double gammaG; //Lastfaktor Eigenlast
        private double gammaQ; //Lastfaktor Nutzlast
        /// <summary>
        /// eleType is set only by InitFemParameter and selects the z88man template, the freedom
        /// renumbering of boundary conditions and the layouts written by the Init methods and
        /// WriteZ88Ni.
        /// </summary>
        private int eleType; //Elementtype
        /// <summary>
        /// meshWidth divides the plan size of each superelement into subdivision counts in
        /// WriteZ88Ni, and meshThick does the same for its height; meshThick takes the value of
        /// meshWidth when it is still 0 after reading FPAFEM.cfg.
        /// </summary>
        private double meshWidth = 50.0; //Netzbreite bzw. maximale Kantelänge 
        private double meshThick = 0.0; //Netzdicke
        /// <summary>
        /// sSolver is appended after "-t -" and "-c -" on the solver command lines, so the default
        /// gives "-t -choly" and "-c -choly".
        /// </summary>
        private string sSolver = "choly"; //stripe oder profile oder choly
        #endregion

        /// <summary>
        /// Owned by this object and cleared, not replaced, by InitBoundaryConditions, so references
        /// handed out by the properties see the new contents after each run unless a setter
        /// replaced the list.
        /// </summary>
        private List<Z88Node> nodelist = null;
        private List<Z88BoundaryConditon> boundaryconditions = null;
        private List<Z88Element> elementList = null;

        #region Hilfsfunktionen

        /// <summary>
        /// Check whether a point lies inside a polygon
        /// </summary>
        /// <param name="polygon"></param>
        /// <param name="pt"></param>
        /// <returns></returns>
        private bool PointInPolygon(C2DPolygon polygon, C2DPoint pt)
        {
            // Uses the even-odd rule on a horizontal ray to the left of pt. A point outside the
            // polygon's bounding rectangle is outside the polygon, so the edge walk is skipped for
            // it.
            if (!polygon.BoundingRect.Contains(pt))
                return false;

            C2DPointSet sets = new C2DPointSet();
            polygon.GetPointsCopy(sets);
            // j starts at the last vertex so the first edge checked is the closing edge from the
            // last vertex back to the first.
            int i, j = sets.Count - 1;
            bool oddNodes = false;

            for (i = 0; i < sets.Count; i++)
            {
                // An edge counts when it spans the horizontal through pt, one end strictly below
                // pt.y and the other at or above it, and at least one end lies at or left of pt.x;
                // the half-open test makes a vertex lying exactly at pt.y count for only one of
                // its two edges.
                if ((sets[i].y < pt.y && sets[j].y >= pt.y
                || sets[j].y < pt.y && sets[i].y >= pt.y)

                && (sets[i].x <= pt.x || sets[j].x <= pt.x))
                {
                    // Toggles when the edge meets the horizontal left of pt, so an odd count means
                    // inside. For the square (0,0), (10,0), (10,10), (0,10) and pt (5,5), only the
                    // left edge counts, with a crossing at x = 0, so the result is true; the right
                    // edge is skipped because both its ends have x = 10.
                    oddNodes ^= (sets[i].x + (pt.y - sets[i].y) / (sets[j].y - sets[i].y) * (sets[j].x - sets[i].x) < pt.x);
                }
                j = i;
            }

            return oddNodes;
        }

        /// <summary>
        /// Reads FPAFEM.cfg again and chooses the mesh generator from the imported element type,
        /// not from eleType. Types 1 and 10 build layered solid superelements, type 20 builds flat
        /// ones, and types 7, 8, 11, 12 and 21 as well as any other type return false, which makes
        /// Calculate cancel.
        /// </summary>
        private bool CreateSuperElement()
        {
            try
            {
                bool b = false;
                InitFemParameter();
                switch (this.impDaten.ElementType)
                {
                    case 1: // 3D-Schalenelement vierknotig (ähnlich Shell63), dreidimensionale Verschiebung
                        b=CreateSuperElement1();
                        break;
                    case 10: // 3D-Schalenelement achtknotig (ähnlich Shell93), dreidimensionale Verschiebung
                        b=CreateSuperElement10();
                        break;
                    case 7: //Scheibenelement quadratisch viereckig, zwei Freiheitsgrade(x,y)
                    case 11:
                        b=CreateSuperElement7();
                        break;
                    case 8: //Scheibenelement quadratisch achteckig, zwei Freiheitsgrade(x,y)
                     case 12:
                        b=CreateSuperElement8();
                        break;
                    case 20:
                        b=CreateSuperElement20();
                        break;
                    case 21:
                        b=CreateSuperElement21();
                        break;
                    default:
                        return false;
                }
                return b;
            }
            catch (System.Exception ex)
            {
                string s = String.Format("Unexpected Exception in Z88Calculation::CreateSuperElement: {0}", ex.Message);
                System.Diagnostics.Trace.WriteLine(s, "Z88Calculation");
                throw new System.Exception(s, ex.InnerException);

            }
        }

        /// <summary>
        /// Builds eight-node superelements over the panel: GetPointsOfSuperNet gives grid columns,
        /// each cell between two neighbouring columns is clipped to the panel rim, cells whose
        /// inner point lies outside the rim or inside a hole are dropped, and each remaining cell
        /// is stacked into one element per z layer. Triangular cells are first split into three
        /// quadrilaterals. All nodes are then merged and numbered, and WriteZ88Ni writes the
        /// result.
        /// </summary>
        private bool CreateSuperElement1()
        {
            try
            {
                //Unterstützung mit anderen Plattemdicken, PunkteSet
                List<C2DPointSet> shlw2dlist = GetPointsOfSuperNet();

                // 3D-Netz erzeugen
                double plthick=impDaten.Panelthick;  //Plattenunterseite Z-Koordinate
                double plbottom=0.0;  //Plattenoberseite Z-Koordinate
                // Knotenpunkte auf der z-Koordinate: Unterseite-,Oberseite-Position und Verstärkungsschichten 
                List<double> zcoordlist=new List<double>(2); 
                // Collects every z level where nodes may lie: panel bottom 0, panel top
                // Panelthick, the outer face of each strengthening and the height of each boundary
                // condition, each added only when mydoubleCompare(1.0) does not call it equal to a
                // level already listed.
                zcoordlist.Add(plbottom);
                zcoordlist.Add(plthick);
                mydoubleCompare cp = new mydoubleCompare(1.0);
                for (int k = 0; k < impDaten.StrentheningPolygonList.Count; k++)
                {
                    // A negative strengthening thickness extends below the bottom and a positive
                    // one above the top: with Panelthick 200, a strengthening of 50 adds level 250
                    // and one of -30 adds level -30, so the sorted list becomes -30, 0, 200, 250.
                    double d = impDaten.StrentheningThickList[k];
                    if(d<0.0)
                        d+=plbottom;
                    else
                        d+=plthick;

                    if(!zcoordlist.Contains(d,cp))
                        zcoordlist.Add(d);
                }
                // Each boundary-condition height gets its own level so a node layer exists where
                // the condition sits.
                foreach (Z88BoundaryConditon bd in impDaten.BcList)
                {
                    double z=bd.LocationZ;
                    if(!zcoordlist.Contains(z,cp))
                        zcoordlist.Add(z);
                }

                zcoordlist.Sort();

                List<Z88Element> superelist=new List<Z88Element>();
                int elenr=1;
                // fdfm is the freedom count stored in every node created here; WriteZ88Ni sums
                // these counts for its header.
                int fdfm=3;
                // Each pass joins column i with column i + 1; i2 and i3 advance together, so the
                // k-th cell takes points k and k + 1 of both columns, and the walk ends when both
                // columns have reached their last point.
                for (int i = 0; i < shlw2dlist.Count - 1;i++ )
                {
                    int i1 = i + 1;
                    int i2 = 0;
                    int i3 = 0;
                    while (i2 < shlw2dlist[i].Count && i3 < shlw2dlist[i1].Count)
                    {
                        C2DPoint pt11 = shlw2dlist[i][i2];
                        C2DPoint pt12 = shlw2dlist[i1][i3];
                        if (i2 + 1 >= shlw2dlist[i].Count && i3 + 1 >= shlw2dlist[i1].Count)
                        {
                            break;
                        }
                        
                        // The corners go round the cell: pt11 and pt22 are points k and k + 1 of
                        // column i, pt12 and pt21 points k and k + 1 of column i + 1. pt21 and
                        // pt22 are new copies, while pt11 and pt12 refer to the grid points
                        // themselves.
                        C2DPoint pt21 = new C2DPoint();
                        pt21.x = shlw2dlist[i1][i3 + 1].x;
                        pt21.y = shlw2dlist[i1][i3 + 1].y;
                        C2DPoint pt22 = new C2DPoint();
                        pt22.x = shlw2dlist[i][i2 + 1].x;
                        pt22.y = shlw2dlist[i][i2 + 1].y;
                        // A corner within 0.0001 of the panel rim counts as lying on it; a cell
                        // whose four corners all lie on the rim is used as it is.
                        bool isLie1 = impDaten.PanelPolygon.Rim.Distance(pt11) <= 0.0001 ? true : false;
                        bool isLie2 = impDaten.PanelPolygon.Rim.Distance(pt12) <= 0.0001 ? true : false;
                        bool isLie3 = impDaten.PanelPolygon.Rim.Distance(pt21) <= 0.0001 ? true : false;
                        bool isLie4 = impDaten.PanelPolygon.Rim.Distance(pt22) <= 0.0001 ? true : false;

                        // Any other cell is replaced by the points where its outline crosses the
                        // rim plus those corners that lie on the rim. After sorting and removing
                        // repeats, four points become the corners in the order pt11, pt22, pt12,
                        // pt21, which matches the unclipped layout when the comparer orders by x
                        // and then by y.
                        if (!(isLie1 && isLie2 && isLie3&&isLie4))
                        {
                            //Prüfe, ob Platteneinheitsplygon die Punkte abschneiden. wenn ja, füge die Punkte in QuardliteralPolygon

                            List<C2DPoint> points= new List<C2DPoint>(4);
                            points.Add(pt11); points.Add(pt12); points.Add(pt21); points.Add(pt22);
                            
                            C2DPolygon qdPoly=new C2DPolygon(points,true);
                            List<C2DPoint> cpsList = new List<C2DPoint>();
                            qdPoly.Crosses(impDaten.PanelPolygon.Rim, cpsList);
                            C2DPointSet cpsSet = new C2DPointSet();
                            cpsSet.AddRange(cpsList);
                            if(isLie1)
                                cpsSet.Add(pt11);
                            if(isLie2)
                                cpsSet.Add(pt12);
                            if(isLie3)
                                cpsSet.Add(pt21);
                            if(isLie4)
                                cpsSet.Add(pt22);
                            PointLeftToRightThenBoottomToTop compare = new PointLeftToRightThenBoottomToTop();
                            cpsSet.Sort(compare);
                            cpsSet.RemoveRepeatedPoints();

                            if (cpsSet.Count == 4)
                            {
                                pt11 = cpsSet[0]; pt22 = cpsSet[1];
                                pt12 = cpsSet[2]; pt21 = cpsSet[3];
                            }
                            else if (cpsSet.Count == 3)
                            {
                                pt11 = cpsSet[0];
                                if (Math.Abs(cpsSet[0].x - cpsSet[1].x)<0.001)
                                {
                                    pt22 = cpsSet[1]; pt12 = cpsSet[2]; pt21 = cpsSet[2];
                                }
                                else
                                {
                                    pt22 = cpsSet[0]; pt12 = cpsSet[1]; pt21 = cpsSet[2];
                                }
                            }
                            else
                            {
                                // Fewer than three or more than four points give no usable cell,
                                // and the walk moves on to the next pair of points.
                                i2++;
                                i3++;
                                continue;
                            }
                        }
                        // The two lines joining opposite edge midpoints cross at an inner point,
                        // eestlist[0], which stands for the whole cell in the rim, hole and
                        // strengthening tests. When the lines do not cross, geteest stays false
                        // and the cell is skipped.
                        C2DPoint centlr1 = new C2DPoint((pt11.x + pt12.x) / 2.0, (pt11.y + pt12.y) / 2.0); 
                        C2DPoint centlr2 = new C2DPoint((pt12.x + pt21.x) / 2.0, (pt12.y + pt21.y) / 2.0);
                        C2DPoint centlr3 = new C2DPoint((pt21.x + pt22.x) / 2.0, (pt21.y + pt22.y) / 2.0);
                        C2DPoint centlr4 = new C2DPoint((pt22.x + pt11.x) / 2.0, (pt22.y + pt11.y) / 2.0);
                        C2DLine lne1 = new C2DLine(centlr1, centlr3);
                        C2DLine lne2 = new C2DLine(centlr2, centlr4);
                        List<C2DPoint> eestlist = new List<C2DPoint>();
                        bool geteest = false;
                        if (lne1.Crosses(lne2, eestlist))
                            geteest = PointInPolygon(impDaten.PanelPolygon.Rim, eestlist[0]);
                        bool isholeposi = false;
                        if (geteest)
                        {
                            // A cell whose inner point falls in any hole of the panel polygon is
                            // dropped, so holes stay free of elements.
                            for (int k = 0; k < impDaten.PanelPolygon.HoleCount; k++)
                            {
                                isholeposi = PointInPolygon(impDaten.PanelPolygon.GetHole(k), eestlist[0]);
                                if (isholeposi)
                                    break;
                            }
                        }
                        if (geteest && !isholeposi)
                        {
                            //Finde heraus, wo (auf ObererSchicht ,UnterSchicht,oder gleiche SchichtDicke) das 3D-Element liegt. 
                            plthick=impDaten.Panelthick;  //Plattenunterseite Z-Koordinate
                            plbottom=0.0;
                            // meshthickmax is the tolerance in z when the layer levels are
                            // compared with the local top and bottom.
                            double meshthickmax=0.1; 
                            for (int j = 0; j < impDaten.StrentheningPolygonList.Count; j++)
                            {
                                if (PointInPolygon(impDaten.StrentheningPolygonList[j], eestlist[0]))
                                {
                                    double st = impDaten.StrentheningThickList[j];
                                    if (st < 0.0)
                                        plbottom += st;
                                    else
                                        plthick += st;
                                    
                                }
                            }

                            // A cell with a repeated corner is a triangle; it is split into three
                            // quadrilaterals a, b and c that share the inner point ctlr1, each
                            // holding one triangle corner. When the two construction lines do not
                            // cross, ctlr1 falls back to the midpoint between pt11 and the edge
                            // midpoint the first line ends at.
                            if (pt11.PointEqualTo(pt22) || pt12.PointEqualTo(pt21))
                            {//3D-Element ist ein Dreieckselement
                                C2DPoint ctlr1, a1, a2, a3, a4, b1, b2, b3, b4, c1, c2, c3, c4;
                                if (pt11.PointEqualTo(pt22))
                                {
                                    lne1 = new C2DLine(pt11, centlr2);
                                    lne2 = new C2DLine(pt12, centlr3);
                                    eestlist=new List<C2DPoint>();
                                    ctlr1 = lne1.Crosses(lne2, eestlist) ? eestlist[0] : new C2DPoint((pt11.x + centlr2.x) / 2.0, (pt11.y + centlr2.y) / 2.0);

                                    a1 = pt11; a2 = centlr1; a3 = ctlr1; a4 = centlr3;
                                    b1 = centlr1; b2 = pt12; b3 = centlr2; b4 = ctlr1;
                                    c1 = centlr2; c2 = pt21; c3 = centlr3; c4 = ctlr1;
                                }
                                else//pt12== pt21
                                {
                                    lne1 = new C2DLine(pt11, centlr3);
                                    lne2 = new C2DLine(pt12, centlr4);
                                    eestlist = new List<C2DPoint>();
                                    ctlr1 = lne1.Crosses(lne2, eestlist) ? eestlist[0] : new C2DPoint((pt11.x + centlr3.x) / 2.0, (pt11.y + centlr3.y) / 2.0);

                                    a1 = pt11; a2 = centlr1; a3 = ctlr1; a4 = centlr4;
                                    b1 = centlr1; b2 = pt12; b3 = centlr3; b4 = ctlr1;
                                    c1 = centlr3; c2 = pt22; c3 = centlr4; c4 = ctlr1;
                                }

                                // Walks the layers between consecutive levels: a layer is skipped
                                // while its bottom lies more than 0.1 above the local top or below
                                // the local bottom, and the walk stops at the first layer whose
                                // top is more than 0.1 above the local top. With levels -30, 0,
                                // 200, 250 and no strengthening, -30..0 is skipped, 0..200 becomes
                                // an element and 200..250 stops the walk; under a +50
                                // strengthening 200..250 is kept too.
                                for (int j = 0; j < zcoordlist.Count - 1; j++)
                                {
                                    if (zcoordlist[j] - plthick > meshthickmax || plbottom - zcoordlist[j] > meshthickmax)
                                        continue;
                                    if (zcoordlist[j + 1] - plthick > meshthickmax)
                                        break;

                                    #region SuperElement
                                    // Nodes are created per element, top face first at level j + 1
                                    // and bottom face at level j, in the same corner order; shared
                                    // corners of neighbouring elements are separate objects here
                                    // and are merged after the walk.
                                    Z88Node n1 = new Z88Node(a1.x, a1.y, zcoordlist[j + 1], 0, fdfm);
                                    Z88Node n2 = new Z88Node(a2.x, a2.y, zcoordlist[j + 1], 0, fdfm);
                                    Z88Node n3 = new Z88Node(a3.x, a3.y, zcoordlist[j + 1], 0, fdfm);
                                    Z88Node n4 = new Z88Node(a4.x, a4.y, zcoordlist[j + 1], 0, fdfm);
                                    Z88Node n21 = new Z88Node(a1.x, a1.y, zcoordlist[j], 0, fdfm);
                                    Z88Node n22 = new Z88Node(a2.x, a2.y, zcoordlist[j], 0, fdfm);
                                    Z88Node n23 = new Z88Node(a3.x, a3.y, zcoordlist[j], 0, fdfm);
                                    Z88Node n24 = new Z88Node(a4.x, a4.y, zcoordlist[j], 0, fdfm);
                                    Z88Element e = new Z88Element(1);
                                    e.Nodes.Add(n1); e.Nodes.Add(n2); e.Nodes.Add(n3); e.Nodes.Add(n4);
                                    e.Nodes.Add(n21); e.Nodes.Add(n22); e.Nodes.Add(n23); e.Nodes.Add(n24);
                                    e.Nr = elenr;
                                    elenr++;
                                    superelist.Add(e);
                                    z88nodes.Add(n1);z88nodes.Add(n2); z88nodes.Add(n3); z88nodes.Add(n4);
                                    z88nodes.Add(n21); z88nodes.Add(n22); z88nodes.Add(n23); z88nodes.Add(n24);
                                    #endregion
                                }

                                // Quadrilateral b gets its own layer walk with the same limits,
                                // and c follows, so element numbers run through all layers of a,
                                // then b, then c for each triangular cell.
                                for (int j = 0; j < zcoordlist.Count - 1; j++)
                                {
                                    if (zcoordlist[j] - plthick > meshthickmax || plbottom - zcoordlist[j] > meshthickmax)
                                        continue;
                                    if (zcoordlist[j + 1] - plthick > meshthickmax)
                                        break;

                                    #region SuperElement
                                    Z88Node n1 = new Z88Node(b1.x, b1.y, zcoordlist[j + 1], 0, fdfm);
                                    Z88Node n2 = new Z88Node(b2.x, b2.y, zcoordlist[j + 1], 0, fdfm);
                                    Z88Node n3 = new Z88Node(b3.x, b3.y, zcoordlist[j + 1], 0, fdfm);
                                    Z88Node n4 = new Z88Node(b4.x, b4.y, zcoordlist[j + 1], 0, fdfm);
                                    Z88Node n21 = new Z88Node(b1.x, b1.y, zcoordlist[j], 0, fdfm);
                                    Z88Node n22 = new Z88Node(b2.x, b2.y, zcoordlist[j], 0, fdfm);
                                    Z88Node n23 = new Z88Node(b3.x, b3.y, zcoordlist[j], 0, fdfm);
                                    Z88Node n24 = new Z88Node(b4.x, b4.y, zcoordlist[j], 0, fdfm);
                                    Z88Element e = new Z88Element(1);
                                    e.Nodes.Add(n1); e.Nodes.Add(n2); e.Nodes.Add(n3); e.Nodes.Add(n4);
                                    e.Nodes.Add(n21); e.Nodes.Add(n22); e.Nodes.Add(n23); e.Nodes.Add(n24);
                                    e.Nr = elenr;
                                    elenr++;
                                    superelist.Add(e);
                                    z88nodes.Add(n1); z88nodes.Add(n2); z88nodes.Add(n3); z88nodes.Add(n4);
                                    z88nodes.Add(n21); z88nodes.Add(n22); z88nodes.Add(n23); z88nodes.Add(n24);
                                    #endregion
                                }

                                for (int j = 0; j < zcoordlist.Count - 1; j++)
                                {
                                    if (zcoordlist[j] - plthick > meshthickmax || plbottom - zcoordlist[j] > meshthickmax)
                                        continue;
                                    if (zcoordlist[j + 1] - plthick > meshthickmax)
                                        break;

                                    #region SuperElement
                                    Z88Node n1 = new Z88Node(c1.x, c1.y, zcoordlist[j + 1], 0, fdfm);
                                    Z88Node n2 = new Z88Node(c2.x, c2.y, zcoordlist[j + 1], 0, fdfm);
                                    Z88Node n3 = new Z88Node(c3.x, c3.y, zcoordlist[j + 1], 0, fdfm);
                                    Z88Node n4 = new Z88Node(c4.x, c4.y, zcoordlist[j + 1], 0, fdfm);
                                    Z88Node n21 = new Z88Node(c1.x, c1.y, zcoordlist[j], 0, fdfm);
                                    Z88Node n22 = new Z88Node(c2.x, c2.y, zcoordlist[j], 0, fdfm);
                                    Z88Node n23 = new Z88Node(c3.x, c3.y, zcoordlist[j], 0, fdfm);
                                    Z88Node n24 = new Z88Node(c4.x, c4.y, zcoordlist[j], 0, fdfm);
                                    Z88Element e = new Z88Element(1);
                                    e.Nodes.Add(n1); e.Nodes.Add(n2); e.Nodes.Add(n3); e.Nodes.Add(n4);
                                    e.Nodes.Add(n21); e.Nodes.Add(n22); e.Nodes.Add(n23); e.Nodes.Add(n24);
                                    e.Nr = elenr;
                                    elenr++;
                                    superelist.Add(e);
                                    z88nodes.Add(n1); z88nodes.Add(n2); z88nodes.Add(n3); z88nodes.Add(n4);
                                    z88nodes.Add(n21); z88nodes.Add(n22); z88nodes.Add(n23); z88nodes.Add(n24);
                                    #endregion
                                }
                            }
                            else//ein Viereckselement
                            {
                                // A plain quadrilateral cell gets one element per layer directly
                                // from its four corners.
                                for (int j = 0; j < zcoordlist.Count - 1; j++)
                                {
                                    if (zcoordlist[j] - plthick > meshthickmax || plbottom-zcoordlist[j] > meshthickmax)
                                        continue;
                                    if (zcoordlist[j + 1] - plthick > meshthickmax)
                                        break;

                                    #region SuperElement
                                    Z88Node n1 = new Z88Node(pt11.x, pt11.y, zcoordlist[j + 1], 0, fdfm);
                                    Z88Node n2 = new Z88Node(pt12.x, pt12.y, zcoordlist[j + 1], 0, fdfm);
                                    Z88Node n3 = new Z88Node(pt21.x, pt21.y, zcoordlist[j + 1], 0, fdfm);
                                    Z88Node n4 = new Z88Node(pt22.x, pt22.y, zcoordlist[j + 1], 0, fdfm);
                                    Z88Node n21 = new Z88Node(pt11.x, pt11.y, zcoordlist[j], 0, fdfm);
                                    Z88Node n22 = new Z88Node(pt12.x, pt12.y, zcoordlist[j], 0, fdfm);
                                    Z88Node n23 = new Z88Node(pt21.x, pt21.y, zcoordlist[j], 0, fdfm);
                                    Z88Node n24 = new Z88Node(pt22.x, pt22.y, zcoordlist[j], 0, fdfm);
                                    Z88Element e = new Z88Element(1);
                                    e.Nodes.Add(n1); e.Nodes.Add(n2); e.Nodes.Add(n3); e.Nodes.Add(n4);
                                    e.Nodes.Add(n21); e.Nodes.Add(n22); e.Nodes.Add(n23); e.Nodes.Add(n24);
                                    e.Nr = elenr;
                                    elenr++;
                                    superelist.Add(e);
                                    z88nodes.Add(n1); z88nodes.Add(n2); z88nodes.Add(n3); z88nodes.Add(n4);
                                    z88nodes.Add(n21); z88nodes.Add(n22); z88nodes.Add(n23); z88nodes.Add(n24);
                                    #endregion
                                }
                            }
                        }
                        // Both indexes move on after every cell, kept or dropped, which keeps the
                        // two columns in step.
                        i2++;
                        i3++;
                    }
                }
                // After all cells, nodes are sorted and repeats removed so each position appears
                // once; each element node then takes the 1-based index of the first equal node in
                // that list as its number, so a node at index 4 gets number 5. The search compares
                // every element node with the node list, so its cost grows with elements times
                // nodes.
                NodeLeftToRightThenBoottomToTop leftright = new NodeLeftToRightThenBoottomToTop();
                z88nodes.Sort(leftright);

                RemoveRepeatedNodePoints(z88nodes);
                for (int i = 0; i < superelist.Count; i++)
                {
                    for (int j = 0; j < superelist[i].Nodes.Count; j++)
                    {
                        for (int k = 0; k < z88nodes.Count;k++ )
                        {
                            if (superelist[i].Nodes[j].PointEqualTo(z88nodes[k]))
                            {
                                superelist[i].NodeNrs.Add(k+1);
                                break;
                            }
                        }
                    }
                }
                // WriteZ88Ni writes nodes and elements and then empties z88nodes, so the next mesh
                // build starts from an empty list.
                WriteZ88Ni(superelist);
            }
            catch (System.Exception ex)
            {
                string s = String.Format("Unexpected Exception in Z88Calculation::CreateSuperElement1: {0}", ex.Message);
                System.Diagnostics.Trace.WriteLine(s, "Z88Calculation");
                throw new System.Exception(s, ex.InnerException);
            }
            // Reached only after the file has been written; every failure before has thrown.
            return true;
        }

        /// <summary>
        /// Uses the same cell walk, clipping, hole test and layering as CreateSuperElement1, but
        /// each element has twenty nodes: the eight corners of the layer, four edge midpoints on
        /// each of the top and bottom faces, and the four corners again at mid-height.
        /// </summary>
        private bool CreateSuperElement10()
        {
            try
            {
                //Unterstützung mit anderen Plattemdicken, PunkteSet
                List<C2DPointSet> shlw2dlist = GetPointsOfSuperNet();

                // 3D-Netz erzeugen
                double plthick = impDaten.Panelthick;  //Plattenunterseite Z-Koordinate
                double plbottom = 0.0;  //Plattenoberseite Z-Koordinate
                // Knotenpunkte auf der z-Koordinate: Unterseite-,Oberseite-Position und Verstärkungsschichten 
                List<double> zcoordlist = new List<double>(2);
                zcoordlist.Add(plbottom);
                zcoordlist.Add(plthick);
                // The level list is built exactly as in CreateSuperElement1, so both element types
                // produce the same layers for the same panel.
                mydoubleCompare cp = new mydoubleCompare(1.0);
                for (int k = 0; k < impDaten.StrentheningPolygonList.Count; k++)
                {
                    double d = impDaten.StrentheningThickList[k];
                    if (d < 0.0)
                        d += plbottom;
                    else
                        d += plthick;

                    if (!zcoordlist.Contains(d, cp))
                        zcoordlist.Add(d);
                }
                foreach (Z88BoundaryConditon bd in impDaten.BcList)
                {
                    double z = bd.LocationZ;
                    if (!zcoordlist.Contains(z, cp))
                        zcoordlist.Add(z);
                }

                zcoordlist.Sort();

                List<Z88Element> superelist = new List<Z88Element>();
                int elenr = 1;
                int fdfm = 3;
                for (int i = 0; i < shlw2dlist.Count - 1; i++)
                {
                    int i1 = i + 1;
                    int i2 = 0;
                    int i3 = 0;
                    while (i2 < shlw2dlist[i].Count && i3 < shlw2dlist[i1].Count)
                    {
                        C2DPoint pt11 = shlw2dlist[i][i2];
                        C2DPoint pt12 = shlw2dlist[i1][i3];
                        if (i2 + 1 >= shlw2dlist[i].Count && i3 + 1 >= shlw2dlist[i1].Count)
                        {
                            break;
                        }

                        C2DPoint pt21 = new C2DPoint();
                        pt21.x = shlw2dlist[i1][i3 + 1].x;
                        pt21.y = shlw2dlist[i1][i3 + 1].y;
                        C2DPoint pt22 = new C2DPoint();
                        pt22.x = shlw2dlist[i][i2 + 1].x;
                        pt22.y = shlw2dlist[i][i2 + 1].y;
                        bool isLie1 = impDaten.PanelPolygon.Rim.Distance(pt11) <= 0.0001 ? true : false;
                        bool isLie2 = impDaten.PanelPolygon.Rim.Distance(pt12) <= 0.0001 ? true : false;
                        bool isLie3 = impDaten.PanelPolygon.Rim.Distance(pt21) <= 0.0001 ? true : false;
                        bool isLie4 = impDaten.PanelPolygon.Rim.Distance(pt22) <= 0.0001 ? true : false;

                        if (!(isLie1 && isLie2 && isLie3 && isLie4))
                        {
                            //Prüfe, ob Platteneinheitsplygon die Punkte abschneiden. wenn ja, füge die Punkte in QuardliteralPolygon

                            List<C2DPoint> points = new List<C2DPoint>(4);
                            points.Add(pt11); points.Add(pt12); points.Add(pt21); points.Add(pt22);

                            C2DPolygon qdPoly = new C2DPolygon(points, true);
                            List<C2DPoint> cpsList = new List<C2DPoint>();
                            qdPoly.Crosses(impDaten.PanelPolygon.Rim, cpsList);
                            C2DPointSet cpsSet = new C2DPointSet();
                            cpsSet.AddRange(cpsList);
                            if (isLie1)
                                cpsSet.Add(pt11);
                            if (isLie2)
                                cpsSet.Add(pt12);
                            if (isLie3)
                                cpsSet.Add(pt21);
                            if (isLie4)
                                cpsSet.Add(pt22);
                            PointLeftToRightThenBoottomToTop compare = new PointLeftToRightThenBoottomToTop();
                            cpsSet.Sort(compare);
                            cpsSet.RemoveRepeatedPoints();

                            if (cpsSet.Count == 4)
                            {
                                pt11 = cpsSet[0]; pt22 = cpsSet[1];
                                pt12 = cpsSet[2]; pt21 = cpsSet[3];
                            }
                            else if (cpsSet.Count == 3)
                            {
                                pt11 = cpsSet[0];
                                if (Math.Abs(cpsSet[0].x - cpsSet[1].x) < 0.001)
                                {
                                    pt22 = cpsSet[1]; pt12 = cpsSet[2]; pt21 = cpsSet[2];
                                }
                                else
                                {
                                    pt22 = cpsSet[0]; pt12 = cpsSet[1]; pt21 = cpsSet[2];
                                }
                            }
                            else
                            {
                                i2++;
                                i3++;
                                continue;
                            }
                        }
                        C2DPoint centlr1 = new C2DPoint((pt11.x + pt12.x) / 2.0, (pt11.y + pt12.y) / 2.0);
                        C2DPoint centlr2 = new C2DPoint((pt12.x + pt21.x) / 2.0, (pt12.y + pt21.y) / 2.0);
                        C2DPoint centlr3 = new C2DPoint((pt21.x + pt22.x) / 2.0, (pt21.y + pt22.y) / 2.0);
                        C2DPoint centlr4 = new C2DPoint((pt22.x + pt11.x) / 2.0, (pt22.y + pt11.y) / 2.0);
                        C2DLine lne1 = new C2DLine(centlr1, centlr3);
                        C2DLine lne2 = new C2DLine(centlr2, centlr4);
                        List<C2DPoint> eestlist = new List<C2DPoint>();
                        bool geteest = false;
                        if (lne1.Crosses(lne2, eestlist))
                            geteest = PointInPolygon(impDaten.PanelPolygon.Rim, eestlist[0]);
                        bool isholeposi = false;
                        if (geteest)
                        {
                            for (int k = 0; k < impDaten.PanelPolygon.HoleCount; k++)
                            {
                                isholeposi = PointInPolygon(impDaten.PanelPolygon.GetHole(k), eestlist[0]);
                                if (isholeposi)
                                    break;
                            }
                        }
                        // A kept cell yields one element per layer, and a triangular cell three
                        // per layer, each with twenty nodes.
                        if (geteest && !isholeposi)
                        {
                            //Finde heraus, wo (auf ObererSchicht ,UnterSchicht,oder gleiche SchichtDicke) das 3D-Element liegt. 
                            plthick = impDaten.Panelthick;  //Plattenunterseite Z-Koordinate
                            plbottom = 0.0;
                            double meshthickmax = 0.1;
                            for (int j = 0; j < impDaten.StrentheningPolygonList.Count; j++)
                            {
                                if (PointInPolygon(impDaten.StrentheningPolygonList[j], eestlist[0]))
                                {
                                    double st = impDaten.StrentheningThickList[j];
                                    if (st < 0.0)
                                        plbottom += st;
                                    else
                                        plthick += st;

                                }
                            }

                            if (pt11.PointEqualTo(pt22) || pt12.PointEqualTo(pt21))
                            {//3D-Element ist ein Dreieckselement
                                C2DPoint ctlr1, a1, a2, a3, a4, b1, b2, b3, b4, c1, c2, c3, c4;
                                if (pt11.PointEqualTo(pt22))
                                {
                                    lne1 = new C2DLine(pt11, centlr2);
                                    lne2 = new C2DLine(pt12, centlr3);
                                    eestlist = new List<C2DPoint>();
                                    ctlr1 = lne1.Crosses(lne2, eestlist) ? eestlist[0] : new C2DPoint((pt11.x + centlr2.x) / 2.0, (pt11.y + centlr2.y) / 2.0);

                                    a1 = pt11; a2 = centlr1; a3 = ctlr1; a4 = centlr3;
                                    b1 = centlr1; b2 = pt12; b3 = centlr2; b4 = ctlr1;
                                    c1 = centlr2; c2 = pt21; c3 = centlr3; c4 = ctlr1;
                                }
                                else//pt12== pt21
                                {
                                    lne1 = new C2DLine(pt11, centlr3);
                                    lne2 = new C2DLine(pt12, centlr4);
                                    eestlist = new List<C2DPoint>();
                                    ctlr1 = lne1.Crosses(lne2, eestlist) ? eestlist[0] : new C2DPoint((pt11.x + centlr3.x) / 2.0, (pt11.y + centlr3.y) / 2.0);

                                    a1 = pt11; a2 = centlr1; a3 = ctlr1; a4 = centlr4;
                                    b1 = centlr1; b2 = pt12; b3 = centlr3; b4 = ctlr1;
                                    c1 = centlr3; c2 = pt22; c3 = centlr4; c4 = ctlr1;
                                }

                                // For triangular cells, aa, bb and cc are the edge midpoints of
                                // quadrilaterals a, b and c, needed as the mid-side nodes of the
                                // twenty-node elements.
                                C2DPoint aa1 = new C2DPoint((a1.x + a2.x) / 2.0, (a1.y + a2.y) / 2.0);
                                C2DPoint aa2 = new C2DPoint((a2.x + a3.x) / 2.0, (a2.y + a3.y) / 2.0);
                                C2DPoint aa3 = new C2DPoint((a3.x + a4.x) / 2.0, (a3.y + a4.y) / 2.0);
                                C2DPoint aa4 = new C2DPoint((a4.x + a1.x) / 2.0, (a4.y + a1.y) / 2.0);

                                C2DPoint bb1 = new C2DPoint((b1.x + b2.x) / 2.0, (b1.y + b2.y) / 2.0);
                                C2DPoint bb2 = new C2DPoint((b2.x + b3.x) / 2.0, (b2.y + b3.y) / 2.0);
                                C2DPoint bb3 = new C2DPoint((b3.x + b4.x) / 2.0, (b3.y + b4.y) / 2.0);
                                C2DPoint bb4 = new C2DPoint((b4.x + b1.x) / 2.0, (b4.y + b1.y) / 2.0);

                                C2DPoint cc1 = new C2DPoint((c1.x + c2.x) / 2.0, (c1.y + c2.y) / 2.0);
                                C2DPoint cc2 = new C2DPoint((c2.x + c3.x) / 2.0, (c2.y + c3.y) / 2.0);
                                C2DPoint cc3 = new C2DPoint((c3.x + c4.x) / 2.0, (c3.y + c4.y) / 2.0);
                                C2DPoint cc4 = new C2DPoint((c4.x + c1.x) / 2.0, (c4.y + c1.y) / 2.0);

                                for (int j = 0; j < zcoordlist.Count - 1; j++)
                                {
                                    if (zcoordlist[j] - plthick > meshthickmax || plbottom - zcoordlist[j] > meshthickmax)
                                        continue;
                                    if (zcoordlist[j + 1] - plthick > meshthickmax)
                                        break;

                                    // Mid-height of the layer, used for the third row of corner
                                    // nodes: a layer from 0 to 200 puts them at z = 100.
                                    double z88centalZ = (zcoordlist[j] + zcoordlist[j + 1]) / 2.0;
                                    #region SuperElement
                                    Z88Node n1 = new Z88Node(a1.x, a1.y, zcoordlist[j + 1], 0, fdfm);
                                    Z88Node n2 = new Z88Node(a2.x, a2.y, zcoordlist[j + 1], 0, fdfm);
                                    Z88Node n3 = new Z88Node(a3.x, a3.y, zcoordlist[j + 1], 0, fdfm);
                                    Z88Node n4 = new Z88Node(a4.x, a4.y, zcoordlist[j + 1], 0, fdfm);
                                    Z88Node n21 = new Z88Node(a1.x, a1.y, zcoordlist[j], 0, fdfm);
                                    Z88Node n22 = new Z88Node(a2.x, a2.y, zcoordlist[j], 0, fdfm);
                                    Z88Node n23 = new Z88Node(a3.x, a3.y, zcoordlist[j], 0, fdfm);
                                    Z88Node n24 = new Z88Node(a4.x, a4.y, zcoordlist[j], 0, fdfm);

                                    Z88Node n5 = new Z88Node(aa1.x, aa1.y, zcoordlist[j + 1], 0, fdfm);
                                    Z88Node n6 = new Z88Node(aa2.x, aa2.y, zcoordlist[j + 1], 0, fdfm);
                                    Z88Node n7 = new Z88Node(aa3.x, aa3.y, zcoordlist[j + 1], 0, fdfm);
                                    Z88Node n8 = new Z88Node(aa4.x, aa4.y, zcoordlist[j + 1], 0, fdfm);
                                    Z88Node n25 = new Z88Node(aa1.x, aa1.y, zcoordlist[j], 0, fdfm);
                                    Z88Node n26 = new Z88Node(aa2.x, aa2.y, zcoordlist[j], 0, fdfm);
                                    Z88Node n27 = new Z88Node(aa3.x, aa3.y, zcoordlist[j], 0, fdfm);
                                    Z88Node n28 = new Z88Node(aa4.x, aa4.y, zcoordlist[j], 0, fdfm);

                                    Z88Node n9 = new Z88Node(a1.x, a1.y, z88centalZ, 0, fdfm);
                                    Z88Node n10 = new Z88Node(a2.x, a2.y, z88centalZ, 0, fdfm);
                                    Z88Node n11 = new Z88Node(a3.x, a3.y, z88centalZ, 0, fdfm);
                                    Z88Node n12 = new Z88Node(a4.x, a4.y, z88centalZ, 0, fdfm);

                                    // Node order in each element: top corners n1 to n4, bottom
                                    // corners n21 to n24, top mid-sides n5 to n8, bottom mid-sides
                                    // n25 to n28, and mid-height corners n9 to n12.
                                    Z88Element e = new Z88Element(10);
                                    e.Nodes.Add(n1); e.Nodes.Add(n2); e.Nodes.Add(n3); e.Nodes.Add(n4);
                                    e.Nodes.Add(n21); e.Nodes.Add(n22); e.Nodes.Add(n23); e.Nodes.Add(n24);
                                    e.Nodes.Add(n5); e.Nodes.Add(n6); e.Nodes.Add(n7); e.Nodes.Add(n8);
                                    e.Nodes.Add(n25); e.Nodes.Add(n26); e.Nodes.Add(n27); e.Nodes.Add(n28);
                                    e.Nodes.Add(n9); e.Nodes.Add(n10); e.Nodes.Add(n11); e.Nodes.Add(n12);

                                    e.Nr = elenr;
                                    elenr++;
                                    superelist.Add(e);
                                    z88nodes.Add(n1); z88nodes.Add(n2); z88nodes.Add(n3); z88nodes.Add(n4);
                                    z88nodes.Add(n21); z88nodes.Add(n22); z88nodes.Add(n23); z88nodes.Add(n24);
                                    z88nodes.Add(n5); z88nodes.Add(n6); z88nodes.Add(n7); z88nodes.Add(n8);
                                    z88nodes.Add(n25); z88nodes.Add(n26); z88nodes.Add(n27); z88nodes.Add(n28);
                                    z88nodes.Add(n9); z88nodes.Add(n10); z88nodes.Add(n11); z88nodes.Add(n12);
                                    #endregion
                                }

                                for (int j = 0; j < zcoordlist.Count - 1; j++)
                                {
                                    if (zcoordlist[j] - plthick > meshthickmax || plbottom - zcoordlist[j] > meshthickmax)
                                        continue;
                                    if (zcoordlist[j + 1] - plthick > meshthickmax)
                                        break;

                                    double z88centalZ = (zcoordlist[j] + zcoordlist[j + 1]) / 2.0;
                                    #region SuperElement
                                    Z88Node n1 = new Z88Node(b1.x, b1.y, zcoordlist[j + 1], 0, fdfm);
                                    Z88Node n2 = new Z88Node(b2.x, b2.y, zcoordlist[j + 1], 0, fdfm);
                                    Z88Node n3 = new Z88Node(b3.x, b3.y, zcoordlist[j + 1], 0, fdfm);
                                    Z88Node n4 = new Z88Node(b4.x, b4.y, zcoordlist[j + 1], 0, fdfm);
                                    Z88Node n21 = new Z88Node(b1.x, b1.y, zcoordlist[j], 0, fdfm);
                                    Z88Node n22 = new Z88Node(b2.x, b2.y, zcoordlist[j], 0, fdfm);
                                    Z88Node n23 = new Z88Node(b3.x, b3.y, zcoordlist[j], 0, fdfm);
                                    Z88Node n24 = new Z88Node(b4.x, b4.y, zcoordlist[j], 0, fdfm);

                                    Z88Node n5 = new Z88Node(bb1.x, bb1.y, zcoordlist[j + 1], 0, fdfm);
                                    Z88Node n6 = new Z88Node(bb2.x, bb2.y, zcoordlist[j + 1], 0, fdfm);
                                    Z88Node n7 = new Z88Node(bb3.x, bb3.y, zcoordlist[j + 1], 0, fdfm);
                                    Z88Node n8 = new Z88Node(bb4.x, bb4.y, zcoordlist[j + 1], 0, fdfm);
                                    Z88Node n25 = new Z88Node(bb1.x, bb1.y, zcoordlist[j], 0, fdfm);
                                    Z88Node n26 = new Z88Node(bb2.x, bb2.y, zcoordlist[j], 0, fdfm);
                                    Z88Node n27 = new Z88Node(bb3.x, bb3.y, zcoordlist[j], 0, fdfm);
                                    Z88Node n28 = new Z88Node(bb4.x, bb4.y, zcoordlist[j], 0, fdfm);

                                    Z88Node n9 = new Z88Node(b1.x, b1.y, z88centalZ, 0, fdfm);
                                    Z88Node n10 = new Z88Node(b2.x, b2.y, z88centalZ, 0, fdfm);
                                    Z88Node n11 = new Z88Node(b3.x, b3.y, z88centalZ, 0, fdfm);
                                    Z88Node n12 = new Z88Node(b4.x, b4.y, z88centalZ, 0, fdfm);

                                    Z88Element e = new Z88Element(10);
                                    e.Nodes.Add(n1); e.Nodes.Add(n2); e.Nodes.Add(n3); e.Nodes.Add(n4);
                                    e.Nodes.Add(n21); e.Nodes.Add(n22); e.Nodes.Add(n23); e.Nodes.Add(n24);
                                    e.Nodes.Add(n5); e.Nodes.Add(n6); e.Nodes.Add(n7); e.Nodes.Add(n8);
                                    e.Nodes.Add(n25); e.Nodes.Add(n26); e.Nodes.Add(n27); e.Nodes.Add(n28);
                                    e.Nodes.Add(n9); e.Nodes.Add(n10); e.Nodes.Add(n11); e.Nodes.Add(n12);

                                    e.Nr = elenr;
                                    elenr++;
                                    superelist.Add(e);
                                    z88nodes.Add(n1); z88nodes.Add(n2); z88nodes.Add(n3); z88nodes.Add(n4);
                                    z88nodes.Add(n21); z88nodes.Add(n22); z88nodes.Add(n23); z88nodes.Add(n24);
                                    z88nodes.Add(n5); z88nodes.Add(n6); z88nodes.Add(n7); z88nodes.Add(n8);
                                    z88nodes.Add(n25); z88nodes.Add(n26); z88nodes.Add(n27); z88nodes.Add(n28);
                                    z88nodes.Add(n9); z88nodes.Add(n10); z88nodes.Add(n11); z88nodes.Add(n12);
                                    #endregion
                                }

                                for (int j = 0; j < zcoordlist.Count - 1; j++)
                                {
                                    if (zcoordlist[j] - plthick > meshthickmax || plbottom - zcoordlist[j] > meshthickmax)
                                        continue;
                                    if (zcoordlist[j + 1] - plthick > meshthickmax)
                                        break;

                                    double z88centalZ = (zcoordlist[j] + zcoordlist[j + 1]) / 2.0;
                                    #region SuperElement
                                    Z88Node n1 = new Z88Node(c1.x, c1.y, zcoordlist[j + 1], 0, fdfm);
                                    Z88Node n2 = new Z88Node(c2.x, c2.y, zcoordlist[j + 1], 0, fdfm);
                                    Z88Node n3 = new Z88Node(c3.x, c3.y, zcoordlist[j + 1], 0, fdfm);
                                    Z88Node n4 = new Z88Node(c4.x, c4.y, zcoordlist[j + 1], 0, fdfm);
                                    Z88Node n21 = new Z88Node(c1.x, c1.y, zcoordlist[j], 0, fdfm);
                                    Z88Node n22 = new Z88Node(c2.x, c2.y, zcoordlist[j], 0, fdfm);
                                    Z88Node n23 = new Z88Node(c3.x, c3.y, zcoordlist[j], 0, fdfm);
                                    Z88Node n24 = new Z88Node(c4.x, c4.y, zcoordlist[j], 0, fdfm);

                                    Z88Node n5 = new Z88Node(cc1.x, cc1.y, zcoordlist[j + 1], 0, fdfm);
                                    Z88Node n6 = new Z88Node(cc2.x, cc2.y, zcoordlist[j + 1], 0, fdfm);
                                    Z88Node n7 = new Z88Node(cc3.x, cc3.y, zcoordlist[j + 1], 0, fdfm);
                                    Z88Node n8 = new Z88Node(cc4.x, cc4.y, zcoordlist[j + 1], 0, fdfm);
                                    Z88Node n25 = new Z88Node(cc1.x, cc1.y, zcoordlist[j], 0, fdfm);
                                    Z88Node n26 = new Z88Node(cc2.x, cc2.y, zcoordlist[j], 0, fdfm);
                                    Z88Node n27 = new Z88Node(cc3.x, cc3.y, zcoordlist[j], 0, fdfm);
                                    Z88Node n28 = new Z88Node(cc4.x, cc4.y, zcoordlist[j], 0, fdfm);

                                    Z88Node n9 = new Z88Node(c1.x, c1.y, z88centalZ, 0, fdfm);
                                    Z88Node n10 = new Z88Node(c2.x, c2.y, z88centalZ, 0, fdfm);
                                    Z88Node n11 = new Z88Node(c3.x, c3.y, z88centalZ, 0, fdfm);
                                    Z88Node n12 = new Z88Node(c4.x, c4.y, z88centalZ, 0, fdfm);

                                    Z88Element e = new Z88Element(10);
                                    e.Nodes.Add(n1); e.Nodes.Add(n2); e.Nodes.Add(n3); e.Nodes.Add(n4);
                                    e.Nodes.Add(n21); e.Nodes.Add(n22); e.Nodes.Add(n23); e.Nodes.Add(n24);
                                    e.Nodes.Add(n5); e.Nodes.Add(n6); e.Nodes.Add(n7); e.Nodes.Add(n8);
                                    e.Nodes.Add(n25); e.Nodes.Add(n26); e.Nodes.Add(n27); e.Nodes.Add(n28);
                                    e.Nodes.Add(n9); e.Nodes.Add(n10); e.Nodes.Add(n11); e.Nodes.Add(n12);

                                    e.Nr = elenr;
                                    elenr++;
                                    superelist.Add(e);
                                    z88nodes.Add(n1); z88nodes.Add(n2); z88nodes.Add(n3); z88nodes.Add(n4);
                                    z88nodes.Add(n21); z88nodes.Add(n22); z88nodes.Add(n23); z88nodes.Add(n24);
                                    z88nodes.Add(n5); z88nodes.Add(n6); z88nodes.Add(n7); z88nodes.Add(n8);
                                    z88nodes.Add(n25); z88nodes.Add(n26); z88nodes.Add(n27); z88nodes.Add(n28);
                                    z88nodes.Add(n9); z88nodes.Add(n10); z88nodes.Add(n11); z88nodes.Add(n12);
                                    #endregion
                                }
                            }
                            else//ein Viereckselement
                            {
                                for (int j = 0; j < zcoordlist.Count - 1; j++)
                                {
                                    if (zcoordlist[j] - plthick > meshthickmax || plbottom - zcoordlist[j] > meshthickmax)
                                        continue;
                                    if (zcoordlist[j + 1] - plthick > meshthickmax)
                                        break;

                                    double z88centalZ = (zcoordlist[j] + zcoordlist[j + 1]) / 2.0;
                                    #region SuperElement
                                    Z88Node n1 = new Z88Node(pt11.x, pt11.y, zcoordlist[j + 1], 0, fdfm);
                                    Z88Node n2 = new Z88Node(pt12.x, pt12.y, zcoordlist[j + 1], 0, fdfm);
                                    Z88Node n3 = new Z88Node(pt21.x, pt21.y, zcoordlist[j + 1], 0, fdfm);
                                    Z88Node n4 = new Z88Node(pt22.x, pt22.y, zcoordlist[j + 1], 0, fdfm);
                                    Z88Node n21 = new Z88Node(pt11.x, pt11.y, zcoordlist[j], 0, fdfm);
                                    Z88Node n22 = new Z88Node(pt12.x, pt12.y, zcoordlist[j], 0, fdfm);
                                    Z88Node n23 = new Z88Node(pt21.x, pt21.y, zcoordlist[j], 0, fdfm);
                                    Z88Node n24 = new Z88Node(pt22.x, pt22.y, zcoordlist[j], 0, fdfm);

                                    // For a plain quadrilateral the mid-side nodes are the edge
                                    // midpoints centlr1 to centlr4 already computed for the
                                    // inner-point test.
                                    Z88Node n5 = new Z88Node(centlr1.x, centlr1.y, zcoordlist[j + 1], 0, fdfm);
                                    Z88Node n6 = new Z88Node(centlr2.x, centlr2.y, zcoordlist[j + 1], 0, fdfm);
                                    Z88Node n7 = new Z88Node(centlr3.x, centlr3.y, zcoordlist[j + 1], 0, fdfm);
                                    Z88Node n8 = new Z88Node(centlr4.x, centlr4.y, zcoordlist[j + 1], 0, fdfm);
                                    Z88Node n25 = new Z88Node(centlr1.x, centlr1.y, zcoordlist[j], 0, fdfm);
                                    Z88Node n26 = new Z88Node(centlr2.x, centlr2.y, zcoordlist[j], 0, fdfm);
                                    Z88Node n27 = new Z88Node(centlr3.x, centlr3.y, zcoordlist[j], 0, fdfm);
                                    Z88Node n28 = new Z88Node(centlr4.x, centlr4.y, zcoordlist[j], 0, fdfm);

                                    Z88Node n9 = new Z88Node(pt11.x, pt11.y, z88centalZ, 0, fdfm);
                                    Z88Node n10 = new Z88Node(pt12.x, pt12.y, z88centalZ, 0, fdfm);
                                    Z88Node n11 = new Z88Node(pt21.x, pt21.y, z88centalZ, 0, fdfm);
                                    Z88Node n12 = new Z88Node(pt22.x, pt22.y, z88centalZ, 0, fdfm);

                                    Z88Element e = new Z88Element(10);
                                    e.Nodes.Add(n1); e.Nodes.Add(n2); e.Nodes.Add(n3); e.Nodes.Add(n4);
                                    e.Nodes.Add(n21); e.Nodes.Add(n22); e.Nodes.Add(n23); e.Nodes.Add(n24);
                                    e.Nodes.Add(n5); e.Nodes.Add(n6); e.Nodes.Add(n7); e.Nodes.Add(n8);
                                    e.Nodes.Add(n25); e.Nodes.Add(n26); e.Nodes.Add(n27); e.Nodes.Add(n28);
                                    e.Nodes.Add(n9); e.Nodes.Add(n10); e.Nodes.Add(n11); e.Nodes.Add(n12);
                                    e.Nr = elenr;
                                    elenr++;
                                    superelist.Add(e);
                                    z88nodes.Add(n1); z88nodes.Add(n2); z88nodes.Add(n3); z88nodes.Add(n4);
                                    z88nodes.Add(n21); z88nodes.Add(n22); z88nodes.Add(n23); z88nodes.Add(n24);
                                    z88nodes.Add(n5); z88nodes.Add(n6); z88nodes.Add(n7); z88nodes.Add(n8);
                                    z88nodes.Add(n25); z88nodes.Add(n26); z88nodes.Add(n27); z88nodes.Add(n28);
                                    z88nodes.Add(n9); z88nodes.Add(n10); z88nodes.Add(n11); z88nodes.Add(n12);
                                    #endregion
                                }
                            }
                        }
                        i2++;
                        i3++;
                    }
                }
                // Merging and numbering work as in CreateSuperElement1, so corner, mid-side and
                // mid-height nodes shared by neighbouring elements end with one number each.
                NodeLeftToRightThenBoottomToTop leftright = new NodeLeftToRightThenBoottomToTop();
                z88nodes.Sort(leftright);

                RemoveRepeatedNodePoints(z88nodes);
                for (int i = 0; i < superelist.Count; i++)
                {
                    for (int j = 0; j < superelist[i].Nodes.Count; j++)
                    {
                        for (int k = 0; k < z88nodes.Count; k++)
                        {
                            if (superelist[i].Nodes[j].PointEqualTo(z88nodes[k]))
                            {
                                superelist[i].NodeNrs.Add(k + 1);
                                break;
                            }
                        }
                    }
                }
                WriteZ88Ni(superelist);
            }
            catch (System.Exception ex)
            {
                string s = String.Format("Unexpected Exception in Z88Calculation::CreateSuperElement10: {0}", ex.Message);
                System.Diagnostics.Trace.WriteLine(s, "Z88Calculation");
                throw new System.Exception(s, ex.InnerException);
            }
            return true;
        }

        /// <summary>
        /// Returns false without building anything, so element types 7 and 11 end the run through
        /// Cancel in Calculate.
        /// </summary>
        private bool CreateSuperElement7()
        {
            try
            {
                return false;
            }
            catch (System.Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Returns false without building anything, so element types 8 and 12 end the run through
        /// Cancel in Calculate.
        /// </summary>
        private bool CreateSuperElement8()
        {
            try
            {
                return false;
            }
            catch (System.Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Flat variant: the same cell walk, clipping and hole test, with no z levels and no
        /// strengthening. Every node sits at z = 0, and each cell gives one eight-node element of
        /// corners and mid-sides, or three for a triangular cell.
        /// </summary>
        private bool CreateSuperElement20()
        {
            try
            {
                //Unterstützung mit anderen Plattemdicken, PunkteSet
                List<C2DPointSet> shlw2dlist = GetPointsOfSuperNet();


                List<Z88Element> superelist = new List<Z88Element>();
                int elenr = 1;
                int fdfm = 3;
                for (int i = 0; i < shlw2dlist.Count - 1; i++)
                {
                    int i1 = i + 1;
                    int i2 = 0;
                    int i3 = 0;
                    while (i2 < shlw2dlist[i].Count && i3 < shlw2dlist[i1].Count)
                    {
                        C2DPoint pt11 = shlw2dlist[i][i2];
                        C2DPoint pt12 = shlw2dlist[i1][i3];
                        if (i2 + 1 >= shlw2dlist[i].Count && i3 + 1 >= shlw2dlist[i1].Count)
                        {
                            break;
                        }

                        C2DPoint pt21 = new C2DPoint();
                        pt21.x = shlw2dlist[i1][i3 + 1].x;
                        pt21.y = shlw2dlist[i1][i3 + 1].y;
                        C2DPoint pt22 = new C2DPoint();
                        pt22.x = shlw2dlist[i][i2 + 1].x;
                        pt22.y = shlw2dlist[i][i2 + 1].y;
                        bool isLie1 = impDaten.PanelPolygon.Rim.Distance(pt11) <= 0.0001 ? true : false;
                        bool isLie2 = impDaten.PanelPolygon.Rim.Distance(pt12) <= 0.0001 ? true : false;
                        bool isLie3 = impDaten.PanelPolygon.Rim.Distance(pt21) <= 0.0001 ? true : false;
                        bool isLie4 = impDaten.PanelPolygon.Rim.Distance(pt22) <= 0.0001 ? true : false;

                        if (!(isLie1 && isLie2 && isLie3 && isLie4))
                        {
                            //Prüfe, ob Platteneinheitspolygon die Punkte abschneiden. wenn ja, füge die Punkte in QuardliteralPolygon

                            List<C2DPoint> points = new List<C2DPoint>(4);
                            points.Add(pt11); points.Add(pt12); points.Add(pt21); points.Add(pt22);

                            C2DPolygon qdPoly = new C2DPolygon(points, true);
                            List<C2DPoint> cpsList = new List<C2DPoint>();
                            qdPoly.Crosses(impDaten.PanelPolygon.Rim, cpsList);
                            C2DPointSet cpsSet = new C2DPointSet();
                            cpsSet.AddRange(cpsList);
                            if (isLie1)
                                cpsSet.Add(pt11);
                            if (isLie2)
                                cpsSet.Add(pt12);
                            if (isLie3)
                                cpsSet.Add(pt21);
                            if (isLie4)
                                cpsSet.Add(pt22);
                            PointLeftToRightThenBoottomToTop compare = new PointLeftToRightThenBoottomToTop();
                            cpsSet.Sort(compare);
                            cpsSet.RemoveRepeatedPoints();

                            if (cpsSet.Count == 4)
                            {
                                pt11 = cpsSet[0]; pt22 = cpsSet[1];
                                pt12 = cpsSet[2]; pt21 = cpsSet[3];
                            }
                            else if (cpsSet.Count == 3)
                            {
                                pt11 = cpsSet[0];
                                if (Math.Abs(cpsSet[0].x - cpsSet[1].x) < 0.001)
                                {
                                    pt22 = cpsSet[1]; pt12 = cpsSet[2]; pt21 = cpsSet[2];
                                }
                                else
                                {
                                    pt22 = cpsSet[0]; pt12 = cpsSet[1]; pt21 = cpsSet[2];
                                }
                            }
                            else
                            {
                                i2++;
                                i3++;
                                continue;
                            }
                        }
                        C2DPoint centlr1 = new C2DPoint((pt11.x + pt12.x) / 2.0, (pt11.y + pt12.y) / 2.0);
                        C2DPoint centlr2 = new C2DPoint((pt12.x + pt21.x) / 2.0, (pt12.y + pt21.y) / 2.0);
                        C2DPoint centlr3 = new C2DPoint((pt21.x + pt22.x) / 2.0, (pt21.y + pt22.y) / 2.0);
                        C2DPoint centlr4 = new C2DPoint((pt22.x + pt11.x) / 2.0, (pt22.y + pt11.y) / 2.0);
                        C2DLine lne1 = new C2DLine(centlr1, centlr3);
                        C2DLine lne2 = new C2DLine(centlr2, centlr4);
                        List<C2DPoint> eestlist = new List<C2DPoint>();
                        bool geteest = false;
                        if (lne1.Crosses(lne2, eestlist))
                            geteest = PointInPolygon(impDaten.PanelPolygon.Rim, eestlist[0]);
                        bool isholeposi = false;
                        if (geteest)
                        {
                            for (int k = 0; k < impDaten.PanelPolygon.HoleCount; k++)
                            {
                                isholeposi = PointInPolygon(impDaten.PanelPolygon.GetHole(k), eestlist[0]);
                                if (isholeposi)
                                    break;
                            }
                        }
                        // No layer or strengthening test follows, because every element of this
                        // variant lies in the plane z = 0.
                        if (geteest && !isholeposi)
                        {
                            if (pt11.PointEqualTo(pt22) || pt12.PointEqualTo(pt21))
                            {//3D-Element ist ein Dreieckselement
                                C2DPoint ctlr1, a1, a2, a3, a4, b1, b2, b3, b4, c1, c2, c3, c4;
                                if (pt11.PointEqualTo(pt22))
                                {
                                    lne1 = new C2DLine(pt11, centlr2);
                                    lne2 = new C2DLine(pt12, centlr3);
                                    eestlist = new List<C2DPoint>();
                                    ctlr1 = lne1.Crosses(lne2, eestlist) ? eestlist[0] : new C2DPoint((pt11.x + centlr2.x) / 2.0, (pt11.y + centlr2.y) / 2.0);

                                    a1 = pt11; a2 = centlr1; a3 = ctlr1; a4 = centlr3;
                                    b1 = centlr1; b2 = pt12; b3 = centlr2; b4 = ctlr1;
                                    c1 = centlr2; c2 = pt21; c3 = centlr3; c4 = ctlr1;
                                }
                                else//pt12== pt21
                                {
                                    lne1 = new C2DLine(pt11, centlr3);
                                    lne2 = new C2DLine(pt12, centlr4);
                                    eestlist = new List<C2DPoint>();
                                    ctlr1 = lne1.Crosses(lne2, eestlist) ? eestlist[0] : new C2DPoint((pt11.x + centlr3.x) / 2.0, (pt11.y + centlr3.y) / 2.0);

                                    a1 = pt11; a2 = centlr1; a3 = ctlr1; a4 = centlr4;
                                    b1 = centlr1; b2 = pt12; b3 = centlr3; b4 = ctlr1;
                                    c1 = centlr3; c2 = pt22; c3 = centlr4; c4 = ctlr1;
                                }

                                C2DPoint aa1 = new C2DPoint((a1.x + a2.x) / 2.0, (a1.y + a2.y) / 2.0);
                                C2DPoint aa2 = new C2DPoint((a2.x + a3.x) / 2.0, (a2.y + a3.y) / 2.0);
                                C2DPoint aa3 = new C2DPoint((a3.x + a4.x) / 2.0, (a3.y + a4.y) / 2.0);
                                C2DPoint aa4 = new C2DPoint((a4.x + a1.x) / 2.0, (a4.y + a1.y) / 2.0);

                                C2DPoint bb1 = new C2DPoint((b1.x + b2.x) / 2.0, (b1.y + b2.y) / 2.0);
                                C2DPoint bb2 = new C2DPoint((b2.x + b3.x) / 2.0, (b2.y + b3.y) / 2.0);
                                C2DPoint bb3 = new C2DPoint((b3.x + b4.x) / 2.0, (b3.y + b4.y) / 2.0);
                                C2DPoint bb4 = new C2DPoint((b4.x + b1.x) / 2.0, (b4.y + b1.y) / 2.0);

                                C2DPoint cc1 = new C2DPoint((c1.x + c2.x) / 2.0, (c1.y + c2.y) / 2.0);
                                C2DPoint cc2 = new C2DPoint((c2.x + c3.x) / 2.0, (c2.y + c3.y) / 2.0);
                                C2DPoint cc3 = new C2DPoint((c3.x + c4.x) / 2.0, (c3.y + c4.y) / 2.0);
                                C2DPoint cc4 = new C2DPoint((c4.x + c1.x) / 2.0, (c4.y + c1.y) / 2.0);

                                // Each quadrilateral of a triangle becomes one element with its
                                // corners first and its mid-sides second, a1 to a4 followed by aa1
                                // to aa4, and likewise for b and c.
                                Z88Node n1 = new Z88Node(a1.x, a1.y, 0.0, 0, fdfm);
                                Z88Node n2 = new Z88Node(a2.x, a2.y, 0.0, 0, fdfm);
                                Z88Node n3 = new Z88Node(a3.x, a3.y, 0.0, 0, fdfm);
                                Z88Node n4 = new Z88Node(a4.x, a4.y, 0.0, 0, fdfm);
                                Z88Node n5 = new Z88Node(aa1.x, aa1.y, 0.0, 0, fdfm);
                                Z88Node n6 = new Z88Node(aa2.x, aa2.y, 0.0, 0, fdfm);
                                Z88Node n7 = new Z88Node(aa3.x, aa3.y, 0.0, 0, fdfm);
                                Z88Node n8 = new Z88Node(aa4.x, aa4.y, 0.0, 0, fdfm);
                                Z88Element e1 = new Z88Element(20);
                                e1.Nodes.Add(n1); e1.Nodes.Add(n2); e1.Nodes.Add(n3); e1.Nodes.Add(n4);
                                e1.Nodes.Add(n5); e1.Nodes.Add(n6); e1.Nodes.Add(n7); e1.Nodes.Add(n8);
                                e1.Nr = elenr;
                                elenr++;
                                superelist.Add(e1);
                                z88nodes.Add(n1); z88nodes.Add(n2); z88nodes.Add(n3); z88nodes.Add(n4);
                                z88nodes.Add(n5); z88nodes.Add(n6); z88nodes.Add(n7); z88nodes.Add(n8);

                                n1 = new Z88Node(b1.x, b1.y, 0.0, 0, fdfm);
                                n2 = new Z88Node(b2.x, b2.y, 0.0, 0, fdfm);
                                n3 = new Z88Node(b3.x, b3.y, 0.0, 0, fdfm);
                                n4 = new Z88Node(b4.x, b4.y, 0.0, 0, fdfm);
                                n5 = new Z88Node(bb1.x, bb1.y, 0.0, 0, fdfm);
                                n6 = new Z88Node(bb2.x, bb2.y, 0.0, 0, fdfm);
                                n7 = new Z88Node(bb3.x, bb3.y, 0.0, 0, fdfm);
                                n8 = new Z88Node(bb4.x, bb4.y, 0.0, 0, fdfm);
                                Z88Element e2 = new Z88Element(20);
                                e2.Nodes.Add(n1); e2.Nodes.Add(n2); e2.Nodes.Add(n3); e2.Nodes.Add(n4);
                                e2.Nodes.Add(n5); e2.Nodes.Add(n6); e2.Nodes.Add(n7); e2.Nodes.Add(n8);
                                e2.Nr = elenr;
                                elenr++;
                                superelist.Add(e2);
                                z88nodes.Add(n1); z88nodes.Add(n2); z88nodes.Add(n3); z88nodes.Add(n4);
                                z88nodes.Add(n5); z88nodes.Add(n6); z88nodes.Add(n7); z88nodes.Add(n8);

                                n1 = new Z88Node(c1.x, c1.y, 0.0, 0, fdfm);
                                n2 = new Z88Node(c2.x, c2.y, 0.0, 0, fdfm);
                                n3 = new Z88Node(c3.x, c3.y, 0.0, 0, fdfm);
                                n4 = new Z88Node(c4.x, c4.y, 0.0, 0, fdfm);
                                n5 = new Z88Node(cc1.x, cc1.y, 0.0, 0, fdfm);
                                n6 = new Z88Node(cc2.x, cc2.y, 0.0, 0, fdfm);
                                n7 = new Z88Node(cc3.x, cc3.y, 0.0, 0, fdfm);
                                n8 = new Z88Node(cc4.x, cc4.y, 0.0, 0, fdfm);
                                Z88Element e3 = new Z88Element(20);
                                e3.Nodes.Add(n1); e3.Nodes.Add(n2); e3.Nodes.Add(n3); e3.Nodes.Add(n4);
                                e3.Nodes.Add(n5); e3.Nodes.Add(n6); e3.Nodes.Add(n7); e3.Nodes.Add(n8);
                                e3.Nr = elenr;
                                elenr++;
                                superelist.Add(e3);
                                z88nodes.Add(n1); z88nodes.Add(n2); z88nodes.Add(n3); z88nodes.Add(n4);
                                z88nodes.Add(n5); z88nodes.Add(n6); z88nodes.Add(n7); z88nodes.Add(n8);
                            }
                            else//ein Viereckselement
                            {
                                // A plain cell uses its corners and the edge midpoints centlr1 to
                                // centlr4 as its eight nodes.
                                Z88Element e1 = new Z88Element(20);
                                Z88Node n1 = new Z88Node(pt11.x, pt11.y, 0.0, 0, fdfm);
                                Z88Node n2 = new Z88Node(pt12.x, pt12.y, 0.0, 0, fdfm);
                                Z88Node n3 = new Z88Node(pt21.x, pt21.y, 0.0, 0, fdfm);
                                Z88Node n4 = new Z88Node(pt22.x, pt22.y, 0.0, 0, fdfm);
                                Z88Node n5 = new Z88Node(centlr1.x, centlr1.y, 0.0, 0, fdfm);
                                Z88Node n6 = new Z88Node(centlr2.x, centlr2.y, 0.0, 0, fdfm);
                                Z88Node n7 = new Z88Node(centlr3.x, centlr3.y, 0.0, 0, fdfm);
                                Z88Node n8 = new Z88Node(centlr4.x, centlr4.y, 0.0, 0, fdfm);
                                e1.Nodes.Add(n1); e1.Nodes.Add(n2); e1.Nodes.Add(n3); e1.Nodes.Add(n4);
                                e1.Nodes.Add(n5); e1.Nodes.Add(n6); e1.Nodes.Add(n7); e1.Nodes.Add(n8);
                                e1.Nr = elenr;
                                elenr++;
                                superelist.Add(e1);
                                z88nodes.Add(n1); z88nodes.Add(n2); z88nodes.Add(n3); z88nodes.Add(n4);
                                z88nodes.Add(n5); z88nodes.Add(n6); z88nodes.Add(n7); z88nodes.Add(n8);
                            }
                        }
                        i2++;
                        i3++;
                    }
                }
                // Since every z is 0 here, nodes found equal after sorting can only share x and y,
                // and the numbering then follows the merged list as in CreateSuperElement1.
                NodeLeftToRightThenBoottomToTop leftright = new NodeLeftToRightThenBoottomToTop();
                z88nodes.Sort(leftright);

                RemoveRepeatedNodePoints(z88nodes);
                for (int i = 0; i < superelist.Count; i++)
                {
                    for (int j = 0; j < superelist[i].Nodes.Count; j++)
                    {
                        for (int k = 0; k < z88nodes.Count; k++)
                        {
                            if (superelist[i].Nodes[j].PointEqualTo(z88nodes[k]))
                            {
                                superelist[i].NodeNrs.Add(k + 1);
                                break;
                            }
                        }
                    }
                }
                WriteZ88Ni(superelist);
            }
            catch (System.Exception ex)
            {
                string s = String.Format("Unexpected Exception in Z88Calculation::CreateSuperElement20: {0}", ex.Message);
                System.Diagnostics.Trace.WriteLine(s, "Z88Calculation");
                throw new System.Exception(s, ex.InnerException);
            }
            return true;
        }

        /// <summary>
        /// Returns false without building anything, so element type 21 ends the run through Cancel
        /// in Calculate.
        /// </summary>
        private bool CreateSuperElement21()
        {
            try
            {
                return false;
            }
            catch (System.Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Reads the mesh and solver settings from FPAFEM.cfg in the project folder into fields. A
        /// missing project file is first copied from the Z88 folder; File.Copy without the
        /// overwrite flag is only reached when the file is absent, so an existing project
        /// configuration is kept.
        /// </summary>
        private void InitFemParameter()
        {
            try
            {
                string filename = this.projectPath + "FPAFEM.cfg";
                if (!File.Exists(filename))
                {
                    string mastername=this.z88Path + "FPAFEM.cfg";
                    File.Copy(mastername,filename);
                }

                using (StreamReader sr = File.OpenText(filename))
                {
                    string s = "";
                    while ((s = sr.ReadLine()) != null)
                    {
                        // Skips empty lines and lines starting with '#'; other lines are skipped
                        // below unless they hold a key and a value around '='.
                        if (s == "" || s[0] == '#')
                            continue;
                        char[] ans = { '=' };
                        // Splitting on '=' with empty parts removed: "MESHWIDTH = 25" gives two
                        // items, "MESHWIDTH =" gives one and is skipped, and "A=B=C" keeps only A
                        // and B.
                        string[] items = s.Split(ans, StringSplitOptions.RemoveEmptyEntries);
                        if (items.GetLength(0) < 2)
                            continue;
                        string mparam = items[0];
                        string mvalue = items[1];

                        mparam = mparam.TrimStart();
                        mparam = mparam.TrimEnd();
                        mvalue = mvalue.TrimStart();
                        mvalue = mvalue.TrimEnd();

                        // Keys are compared case-sensitively after trimming and must match
                        // exactly; unknown keys are ignored and a key given twice keeps its last
                        // value. Numbers are parsed with the invariant culture, so the decimal
                        // separator is a point whatever the thread's culture, and a value that
                        // does not parse ends the run through the catch below.
                        if (string.Compare(mparam, "MESHWIDTH") == 0)
                            this.meshWidth = double.Parse(mvalue, CultureInfo.InvariantCulture);
                        else if (string.Compare(mparam, "MESHTHICK") == 0)
                            this.meshThick = double.Parse(mvalue, CultureInfo.InvariantCulture);
                        else if (string.Compare(mparam, "ELETYP") == 0)
                            this.eleType = int.Parse(mvalue, CultureInfo.InvariantCulture);
                        else if (string.Compare(mparam, "GAMMAG") == 0)
                            this.gammaG = double.Parse(mvalue, CultureInfo.InvariantCulture);
                        else if (string.Compare(mparam, "GAMMAQ") == 0)
                            this.gammaQ = double.Parse(mvalue, CultureInfo.InvariantCulture);
                        else if (string.Compare(mparam, "SOLVER") == 0)
                            this.sSolver = mvalue;
                        else if (string.Compare(mparam, "KEY_DE") == 0)
                            this.key_nodal_de = mvalue;
                        else if (string.Compare(mparam, "KEY_EN") == 0)
                            this.key_nodal_en = mvalue;
                        else if (string.Compare(mparam, "KEYTH_DE") == 0)
                            this.key_nodalth_de = mvalue;
                        else if (string.Compare(mparam, "KEYTH_EN") == 0)
                            this.key_nodalth_en = mvalue;
                    }
                    
                    //schätzt meshthick 
                    if (this.meshThick == 0.0)
                    {
                        // With MESHWIDTH 50 and no MESHTHICK line, meshThick becomes 50, so layers
                        // are subdivided in steps of the same size as the plan.
                        this.meshThick = this.meshWidth;
                    }
                }
            }
            catch (System.Exception ex)
            {
                string s = String.Format("Unexpected Exception in Z88Calculation::InitFemParameter: {0}", ex.Message);
                System.Diagnostics.Trace.WriteLine(s, "Z88Calculation");
                throw new System.Exception(s, ex.InnerException); 

            }
        }

        /// <summary>
        /// Reads the mesher's z88i1.txt into nodelist and elementList, attaches each imported
        /// boundary condition to the node it lies at, derives dead-weight and edge loads per node
        /// and writes one z88i2.lcN per load combination. Returns false when the file is missing or
        /// malformed or when a boundary condition found no node; Calculate then cancels.
        /// </summary>
        private bool InitBoundaryConditions()
        {
            string filename = this.projectPath + "z88i1.txt";
            if (!File.Exists(filename))
                return false;

            try
            {
                // A working copy of the imported conditions; each one is removed once it has found
                // a node, so it is attached only once, and what remains at the end found none.
                List<Z88BoundaryConditon> bclist = new List<Z88BoundaryConditon>(this.impDaten.BcList);
                int bccnt = bclist.Count; 
                List<Z88BoundaryConditon> ledwdBDC = new List<Z88BoundaryConditon>();
                C2DPointSet xLnePts = new C2DPointSet();
                C2DPointSet yLnePts = new C2DPointSet();

                // Clearing the lists first keeps a second run from adding to the nodes and
                // elements of the first.
                this.boundaryconditions.Clear();
                this.nodelist.Clear();
                this.elementList.Clear();

                int nodenr = 0;
                int eleoffst = 0;

                using (StreamReader sr = File.OpenText(filename))
                {
                    string line;
                    int ansinl = 0;
                    while ((line = sr.ReadLine()) != null)
                    {
                        char[] ans={' '};
                        string[] items = line.Split(ans, StringSplitOptions.RemoveEmptyEntries);

                        // The header needs at least five fields: the first is compared with 3 to
                        // decide whether node lines carry z, the second is the node count and the
                        // third the element count. Any line after the nodes and elements is read
                        // as another header.
                        if (items.Count() < 5) return false;

                        if (!int.TryParse(items[0], out ansinl)) return false;

                        // When the node count cannot be read, nothing else on this header is used
                        // and the next line is read as a header again.
                        if (int.TryParse(items[1], out nodenr))
                        {
                            // eleoffst becomes 0 when the third field is not a number, so only
                            // nodes are read.
                            int.TryParse(items[2], out eleoffst);
                            // One counter covers nodes and elements: the first nodenr passes read
                            // one node line each, the next eleoffst passes read two lines per
                            // element, and i is advanced inside each branch rather than in the
                            // loop header.
                            for (int i = 0; i < nodenr + eleoffst; )
                            {
                                if (i < nodenr)
                                {
                                    line = sr.ReadLine();
                                    i++;

                                    items = line.Split(ans, StringSplitOptions.RemoveEmptyEntries);

                                    // A node line holds number, freedom count, x, y and, in
                                    // three-dimensional files with a fifth field, z; without it z
                                    // stays 0, which is then also the height used to match
                                    // boundary conditions.
                                    int n = int.Parse(items[0]);
                                    int freedom = int.Parse(items[1]);
                                    double x = double.Parse(items[2], CultureInfo.InvariantCulture);
                                    double y = double.Parse(items[3], CultureInfo.InvariantCulture);
                                    double z = 0.0;
                                    Z88Node node = new Z88Node();
                                    node.Nr = n;
                                    node.Freedom = freedom;
                                    node.X = x;
                                    node.Y = y;

                                    if (ansinl == 3 && items.Count() > 4)
                                    {
                                        z = double.Parse(items[4], CultureInfo.InvariantCulture);
                                        node.Z = z;
                                    }
                                    this.nodelist.Add(node);

                                    //Übereinstimmende Randbedingungen bzw. Freiheitsgrad finden

                                    double diststd = 5;
                                    // A condition belongs to this node when it lies within 5 units
                                    // in each of x, y and z, so a condition at (100, 0, 0) matches
                                    // a node at (102, 1, 0). The loop runs backwards so RemoveAt
                                    // does not shift conditions not yet visited; a node can take
                                    // several conditions, while each condition goes to the first
                                    // node found near it.
                                    for (int j = bclist.Count - 1; j >= 0; --j)
                                    {
                                        Z88BoundaryConditon b = bclist[j];

                                        if (System.Math.Abs(b.LocationX - x) < diststd &&
                                            System.Math.Abs(b.LocationY - y) < diststd && 
                                            System.Math.Abs(b.LocationZ - z) < diststd)
                                        {
                                            b.NodeNr = n;
                                            // The imported freedom index is renumbered for some
                                            // element types: for types 1 and 10, 0, 1 and 2 become
                                            // 1, 2 and 3; for types 18, 19 and 20, 2, 3 and 4
                                            // become 1, 2 and 3. Other types and other values keep
                                            // the index unchanged.
                                            switch (this.eleType)
                                            {
                                                case 1:
                                                case 10:
                                                    {
                                                        if (b.FreedomIndex == 0)
                                                            b.FreedomIndex = 1;
                                                        else if (b.FreedomIndex == 1)
                                                            b.FreedomIndex = 2;
                                                        else if (b.FreedomIndex == 2)
                                                            b.FreedomIndex = 3;
                                                        break;
                                                    }
                                                case 18:
                                                case 19:
                                                case 20:
                                                    {
                                                        if (b.FreedomIndex == 2)
                                                            b.FreedomIndex = 1;
                                                        else if (b.FreedomIndex == 3)
                                                            b.FreedomIndex = 2;
                                                        else if (b.FreedomIndex == 4)
                                                            b.FreedomIndex = 3;
                                                        break; 
                                                    }
                                            }

                                            this.boundaryconditions.Add(b);
                                            bclist.RemoveAt(j);
                                        }
                                    }

                                    #region for ZCalculationLineLoad

                                    // Nodes on the sides of each edge-load polygon's bounding
                                    // rectangle are collected for the load distribution below: x
                                    // within 0.001 of the left or right side with y inside its
                                    // span goes to xLnePts, y on the bottom or top side with x
                                    // inside its span goes to yLnePts, and a corner node enters
                                    // both.
                                    for (int j = 0; j < impDaten.EdgeLoadList.Count; j++)
                                    {
                                        C2DPolygon poly = this.impDaten.EdgeloadPolygonList[j];
                                        if (poly == null)
                                            continue;
                                        C2DRect bndRect = new C2DRect();
                                        poly.GetBoundingRect(bndRect);
                                        double width = bndRect.Width();
                                        double height = bndRect.Height();
                                        double left = bndRect.GetLeft();
                                        double bottom = bndRect.GetBottom();
                                        if (Math.Abs(left - x) < 0.001 || Math.Abs(left + width - x) < 0.001)
                                        {
                                            if ((y > bottom && y < bottom + height) ||
                                                Math.Abs(bottom - y) < 0.001 || Math.Abs(bottom + height - y) < 0.001)
                                            {
                                                xLnePts.Add(new C2DPoint(x, y));
                                            }

                                        }
                                        if (Math.Abs(bottom - y) < 0.001 || Math.Abs(bottom + height - y) < 0.001)
                                        {
                                            if ((x > left && x < left + width) ||
                                                Math.Abs(left - x) < 0.001 || Math.Abs(left + width - x) < 0.001)
                                            {
                                                yLnePts.Add(new C2DPoint(x, y));
                                            }

                                        }

                                    }
                                    #endregion

                                }
                                else if (i < nodenr + eleoffst)
                                {
                                    // An element takes two lines: the first must hold exactly two
                                    // numbers, the first stored as the element's Nr and the second
                                    // passed to the Z88Element constructor; the second line lists
                                    // its node numbers.
                                    line = sr.ReadLine();
                                    items = line.Split(ans, StringSplitOptions.RemoveEmptyEntries);
                                    int etype=0,nsum=0;
                                    if (items.Count() == 2)
                                    {
                                        etype = int.Parse(items[0]);
                                        nsum = int.Parse(items[1]);
                                    }
                                    else
                                        return false;
                                    
                                    Z88Element ele = new Z88Element(nsum);

                                    line = sr.ReadLine();
                                    items = line.Split(ans, StringSplitOptions.RemoveEmptyEntries);

                                    if (items.Count() == ele.NodeNrs.Count)
                                        return false;

                                    ele.Nr = etype;
                                    foreach (string s in items)
                                    {
                                        // Every node number is recorded, but only numbers within
                                        // the node list get a copied node in ele.Nodes, taken from
                                        // nodelist[number − 1].
                                        int inti = int.Parse(s);
                                        ele.NodeNrs.Add(inti);
                                        if(this.nodelist.Count<inti)
                                            continue;
                                        Z88Node nd = new Z88Node(this.nodelist[inti - 1].X,
                                            this.nodelist[inti - 1].Y,
                                            this.nodelist[inti - 1].Z,
                                            this.nodelist[inti - 1].Nr,
                                            this.nodelist[inti - 1].Freedom);
                                        ele.Nodes.Add(nd);
                                    }
                                    this.elementList.Add(ele);

                                    // For types 1 and 10 with strengthening, an element takes the
                                    // strengthening material when its centre lies in that polygon
                                    // and the mean z of its first and fifth node lies inside the
                                    // strengthening layer: with Panelthick 200 and thickness 50 a
                                    // mean of 225 qualifies, and with thickness -30 a mean between
                                    // -30 and 0 does. The first matching polygon decides.
                                    ele.Mat = null;
                                    //Initialization of Material for Elements 
                                    if (this.eleType == 1 || this.eleType == 10)
                                    {
                                        if (impDaten.StrentheningPolygonList.Count > 0)
                                        {
                                            double z = this.impDaten.Panelthick;
                                            double zbottom = 0.0;
                                            C2DPoint eestpt;
                                            if (ele.GetXYCenter(out eestpt))
                                            {
                                                for (int j = 0; j < impDaten.StrentheningPolygonList.Count; j++)
                                                {
                                                    if (PointInPolygon(impDaten.StrentheningPolygonList[j], eestpt))
                                                    {
                                                        double st = impDaten.StrentheningThickList[j];
                                                        z = (ele.Nodes[0].Z + ele.Nodes[4].Z) / 2.0;
                                                        if (z > this.impDaten.Panelthick && z < this.impDaten.Panelthick + st ||
                                                            z < zbottom && z > zbottom + st)
                                                        {
                                                            for (int k = 0; k < impDaten.MatList.Count; k++)
                                                            {
                                                                if (impDaten.MatList[k].Name == impDaten.StrentheningMatList[j])
                                                                {
                                                                    ele.Mat = impDaten.MatList[k];
                                                                    break;
                                                                }
                                                            }
                                                            break; 
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                    }
                                    // Every other element takes the material whose name equals
                                    // Panelmat plus ".txt"; when no material has that name, Mat
                                    // stays null.
                                    if (ele.Mat == null)
                                    {
                                        for (int k = 0; k < impDaten.MatList.Count; k++)
                                        {
                                            if (impDaten.MatList[k].Name == (impDaten.Panelmat + ".txt"))
                                            {
                                                ele.Mat = impDaten.MatList[k];
                                                break;
                                            }
                                        }
                                    }

                                    i++;
                                }
                            }
                        }

                    }
                    sr.Close();
                }

                // Every imported condition must have found a node; a mismatch is reported in a
                // message box and Calculate cancels on the false result.
                if (this.boundaryconditions.Count != bccnt)
                {
                    MessageBox.Show("Fehler bei Initialisierung der Randbedingungen!");
                    return false;
                }

                //Gleichmäßiger Lastanteil von Element zu Knoten

                List<Z88BoundaryConditon> ledBDC = new List<Z88BoundaryConditon>(nodenr);
                // Dead weight is summed per node: each element's nodal share is added at index
                // node number − 1, the first share for a node being stored as it is and later
                // shares added to its Val. ledBDC is padded with nulls first so it can be indexed
                // directly; without dead weight it stays empty.
                if (this.impDaten.DeadWeightLoad != null)
                {
                    for (int i = 0; i < nodenr; i++)
                        ledBDC.Add(null);

                    //Eigenlast
                    for (int j = 0; j < this.elementList.Count; j++)
                    {
                        // Fills the element's NodeLoadG with its nodal shares for the dead-weight
                        // load case and direction.
                        this.elementList[j].CalculateNodalLoads(
                            this.impDaten.DeadWeightLoad.Loadcase,
                            this.impDaten.DeadWeightLoad.LoadDir);
                        foreach (Z88BoundaryConditon bd in this.elementList[j].NodeLoadG)
                        {
                            // Shares for node numbers above the node count are left out.
                            if (bd.NodeNr > nodenr)
                                continue;
                            Z88BoundaryConditon b = ledBDC[bd.NodeNr-1];
                            if (b != null)
                                b.Val += bd.Val;
                            else
                                ledBDC[bd.NodeNr-1] = bd;
                        }
                    }
                }
                else
                    ledBDC.Clear();

                //Edgeload
                for (int j = 0; j < impDaten.EdgeLoadList.Count; j++)
                {
                    // Each edge-load polygon is handled by its bounding rectangle: the collected
                    // points are split into its four sides, sorted, cleared of repeats and
                    // distributed by DistributionOfOpeningWindload.
                    C2DPolygon poly = this.impDaten.EdgeloadPolygonList[j];
                    if (poly == null)
                        continue;
                    C2DRect bndRect=new C2DRect();
                    poly.GetBoundingRect(bndRect);
                    double width = bndRect.Width();
                    double height = bndRect.Height();
                    double left = bndRect.GetLeft();
                    double bottom = bndRect.GetBottom();
                    double uniformload = impDaten.EdgeLoadList[j].ValP;
                    int loadcase = impDaten.EdgeLoadList[j].Loadcase;

                    // Edge loads on element types 1 and 10 act on freedom 3; every other type uses
                    // freedom 1.
                    int fdIndex = 1;
                    switch (impDaten.EdgeLoadList[j].ElementTyp)
                    { 
                        case 1:
                        case 10:
                            fdIndex = 3;
                            break; 
                        case 20:
                        default:
                            fdIndex = 1;
                            break;
                    }

                    C2DPointSet xpstl = new C2DPointSet();
                    C2DPointSet xpstr = new C2DPointSet();
                    C2DPointSet yPstTop = new C2DPointSet();
                    C2DPointSet yPstBottom = new C2DPointSet();

                    // xLnePts holds side points of every polygon, so they are filtered again
                    // against this polygon's left and right sides; a point matching both is kept
                    // for the left side only.
                    for (int i = 0; i < xLnePts.Count; i++)
                    {
                        double x = xLnePts[i].x;
                        double y = xLnePts[i].y;
                        if (Math.Abs(left - x) < 0.001 && ((y > bottom && y < bottom + height) ||
                            Math.Abs(bottom - y) < 0.001 ||
                                Math.Abs(bottom + height - y) < 0.001))
                        {
                            xpstl.Add(new C2DPoint(x, y));
                        }
                        else if (Math.Abs(left + width - x) < 0.001 && ((y > bottom && y < bottom + height) ||
                            Math.Abs(bottom - y) < 0.001 || Math.Abs(bottom + height - y) < 0.001))
                        {
                            xpstr.Add(new C2DPoint(x, y));
                        }
                    }

                    // The bottom and top sides are filtered the same way, with the bottom side
                    // taking precedence.
                    for (int i = 0; i < yLnePts.Count; i++)
                    {
                        double x = yLnePts[i].x;
                        double y = yLnePts[i].y;

                        if (Math.Abs(bottom - y) < 0.001 && ((x > left && x < left + width) ||
                            Math.Abs(left - x) < 0.001 ||
                                Math.Abs(left + width - x) < 0.001))
                        {
                            yPstBottom.Add(new C2DPoint(x, y));
                        }
                        else if (Math.Abs(bottom + height - y) < 0.001 && ((x > left && x < left + width) ||
                            Math.Abs(left - x) < 0.001 || Math.Abs(left + width - x) < 0.001))
                        {
                            yPstTop.Add(new C2DPoint(x, y));
                        }

                    }
                    // DistributionOfOpeningWindload measures distances from the first point of
                    // each set, so the sets are sorted and cleared of repeats before it runs.
                    PointLeftToRightThenBoottomToTop ltrLeftBottom = new PointLeftToRightThenBoottomToTop();
                    yPstTop.Sort(ltrLeftBottom);
                    yPstBottom.Sort(ltrLeftBottom);
                    xpstr.Sort(ltrLeftBottom);
                    xpstl.Sort(ltrLeftBottom);

                    yPstTop.RemoveRepeatedPoints();
                    yPstBottom.RemoveRepeatedPoints();
                    xpstr.RemoveRepeatedPoints();
                    xpstl.RemoveRepeatedPoints();
                    List<Z88BoundaryConditon> ptlodlist = new List<Z88BoundaryConditon>();

                    // For top and bottom sides the rectangle width is passed as the span along the
                    // side and the height as the other size; for left and right sides the two are
                    // swapped. All four calls share ptlodlist, so a corner node reached from two
                    // sides gets both shares added to one entry.
                    DistributionOfOpeningWindload(yPstTop, width, height, uniformload, loadcase, fdIndex,
                                    ref ptlodlist);
                    DistributionOfOpeningWindload(yPstBottom, width, height, uniformload, loadcase, fdIndex,
                                    ref ptlodlist);
                    DistributionOfOpeningWindload(xpstl, height, width, uniformload, loadcase, fdIndex,
                                    ref ptlodlist);
                    DistributionOfOpeningWindload(xpstr, height, width, uniformload, loadcase, fdIndex,
                                    ref ptlodlist);


                    // The loads of every polygon are gathered in ledwdBDC; the load-case filtering
                    // below picks them per combination.
                    ledwdBDC.AddRange(ptlodlist);

                }

                //Lastfortpflanzung

                for (int j = 0; j < this.impDaten.LoadCombinationList.Count; j++)
                {
                    // A combination lists load cases; for each case in list order, the matched
                    // conditions, edge loads and dead-weight entries with that case are gathered,
                    // so combination [1, 3] writes all case 1 items before the case 3 items.
                    List<int> LoadcaseList = impDaten.LoadCombinationList[j];
                    List<Z88BoundaryConditon> bdlist = new List<Z88BoundaryConditon>();
                    for (int i = 0; i < LoadcaseList.Count; i++)
                    {
                        int loadcase = LoadcaseList[i];

                        for (int k = 0; k < this.boundaryconditions.Count; k++)
                        {
                            if (this.boundaryconditions[k].Loadcase == loadcase)
                            {
                                bdlist.Add(boundaryconditions[k]);
                            }
                        }
                        for (int k = 0; k < ledwdBDC.Count; k++)
                        {
                            if (ledwdBDC[k].Loadcase == loadcase)
                            {
                                bdlist.Add(ledwdBDC[k]);
                            }
                        }
                        for (int k = 0; k < ledBDC.Count; k++)
                        {
                            if (ledBDC[k] != null && ledBDC[k].Loadcase == loadcase)  
                            {
                                bdlist.Add(ledBDC[k]);
                            }
                        }
                    }
                    // Any existing z88i2.lcN is deleted and rewritten with the item count followed
                    // by one StringLine per item; j + 1 makes the first combination "lc1", the
                    // name Calculate copies from.
                    string filename1 = string.Format("{0}z88i2.lc{1}", this.projectPath, j + 1);
                    if (File.Exists(filename1))
                        File.Delete(filename1);
                    using (StreamWriter sw = File.CreateText(filename1))
                    {
                        sw.WriteLine("{0}", bdlist.Count);
                        for (int k = 0; k < bdlist.Count;k++ )
                        {
                            Z88BoundaryConditon bd = bdlist[k];
                            sw.WriteLine("{0}", bd.StringLine());
                        }
                        sw.Flush();
                        sw.Close();
                    }

                }

                return true;
            }
            catch (System.Exception ex)
            {
                string s = String.Format("Unexpected Exception in InitBoundaryConditions: {0}", ex.Message);
                System.Diagnostics.Trace.WriteLine(s, "Z88Calculation");
                throw new System.Exception(s, ex.InnerException);
            }
        }

        /// <summary>
        /// Distribution
        /// </summary>
        /// <param name="Pts"></param>
        /// <param name="openB">opening or window Breite</param>
        /// <param name="openH">opening or window Höhe</param>
        /// <param name="openWd">OpeningWindload</param>
        private void DistributionOfOpeningWindload(C2DPointSet Pts, double openB, double openH, double openWd, int loadcase,
                                                 int fdIndex, ref List<Z88BoundaryConditon> openWdBDC)
        {
            // Turns a load along one side into node loads on that side's points, which must be
            // sorted along the side and number at least two. The load rises linearly from both
            // ends to a peak at the middle, openH / openB × s × openWd at distance s from the
            // nearer end, and each point receives the integral over its share: from the side end,
            // or between the midpoints towards its neighbours.
            try
            {
                for (int i = 0; i < Pts.Count; i++)
                {
                    // Points with no node within 0.001 in x and y are skipped and get no load.
                    Z88Node n = this.nodelist.Find(node => Math.Abs(node.X - Pts[i].x) < 0.001 && Math.Abs(node.Y - Pts[i].y) < 0.001);
                    if (n == null)
                        continue;

                    Z88BoundaryConditon zBCWd = new Z88BoundaryConditon();
                    zBCWd.NodeNr = n.Nr;
                    zBCWd.FreedomIndex = fdIndex;
                    // Each load is an entry with flag 1 on freedom fdIndex for the given load
                    // case, marked for linear analysis.
                    zBCWd.Flag = 1;
                    zBCWd.Loadcase = loadcase;
                    zBCWd.Type = EAnalysisType.Linear;
                    // End points take the load from the side end to halfway towards their
                    // neighbour: 0.5 × (openH / openB) × d² × openWd.
                    if (i == 0)
                    {
                        double d = Pts[i + 1].Distance(Pts[i]) / 2.0;
                        zBCWd.Val = 0.5 * (openH / openB) * d * d * openWd;
                    }
                    else if (i == Pts.Count - 1)
                    {
                        double d = Pts[i - 1].Distance(Pts[i]) / 2.0;
                        zBCWd.Val = 0.5 * (openH / openB) * d * d * openWd;
                    }
                    else
                    {
                        // For an interior point, d3 and d4 are the distances from the first point
                        // to the midpoints towards the previous and the next point, bounding its
                        // share. With openB 4, openH 2, openWd 1 and points at 0, 1, 2, 3 and 4,
                        // the ends get 0.0625, points 1 and 3 get 0.5 and point 2, whose share
                        // straddles the middle, gets 0.875, together 2.0.
                        double d1 = Pts[i - 1].Distance(Pts[0]);
                        double d2 = Pts[i + 1].Distance(Pts[0]);
                        double d1half = Pts[i - 1].Distance(Pts[i]);
                        double d2half = Pts[i + 1].Distance(Pts[i]);
                        double d3 = d1 + d1half * 0.5;
                        double d4 = d2 - d2half * 0.5;

                        if (d3 < openB / 2.0 && d4 < openB / 2.0 ||
                            d3 > openB / 2.0 && d4 > openB / 2.0)
                        {
                            // A share entirely in the right half is mirrored into the left half by
                            // measuring from the far end, which gives the same integral.
                            if (d3 > openB / 2.0 && d4 > openB / 2.0)
                            {
                                d3 = openB - d3;
                                d4 = openB - d4;
                            }
                            zBCWd.Val = 0.5 * (openH / openB) * Math.Abs(d4 * d4 - d3 * d3) * openWd;
                        }
                        else
                        {
                            // A share across the middle is split there: from d3 up to openB / 2,
                            // and from openB / 2 down to the mirrored d4.
                            d4 = openB - d4;
                            zBCWd.Val = 0.5 * (openH / openB) * (Math.Abs(openB / 2.0 * openB / 2.0 - d3 * d3)
                                + Math.Abs(d4 * d4 - openB / 2.0 * openB / 2.0)) * openWd;
                        }
                    }

                    // Loads for the same node from several sides are added to one entry instead of
                    // creating a second one.
                    Z88BoundaryConditon bd = openWdBDC.Find(b => b.NodeNr==zBCWd.NodeNr);
                    if (bd != null)
                    {
                        bd.Val += zBCWd.Val;
                    }
                    else
                    {
                        openWdBDC.Add(zBCWd);
                    }

                }
            }
            catch (System.Exception ex)
            {
                string s = String.Format("Unexpected Exception in Z88Calculation::DistributionOfOpeningWindload: {0}", ex.Message);
                System.Diagnostics.Trace.WriteLine(s, "Z88Calculation");
                throw new System.Exception(s, ex.InnerException);
            }
        }

        /// <summary>
        /// Writes one z88i5.lcN per load combination with the surface loads per element. Uniform
        /// loads of all cases in the combination are summed, and partial loads add their value only
        /// to elements whose centre lies in their polygon.
        /// </summary>
        private void InitSurfaceLoads()
        {
            try
            {
                int elen = this.elementList.Count;
                for (int i = 0; i < impDaten.LoadCombinationList.Count; i++)
                {
                    List<int> LoadcaseList = impDaten.LoadCombinationList[i];
                    double uniform = 0.0;
                    bool isLocW = false;
                    bool isUniW = false;

                    for (int j = 0; j < LoadcaseList.Count; j++)
                    {
                        int loadcase = LoadcaseList[j];
                        
                        for (int k = 0; k < impDaten.DisttributedLoadList.Count; k++)
                        {
                            if (impDaten.DisttributedLoadList[k].Loadcase == loadcase)
                            {
                                uniform += impDaten.DisttributedLoadList[k].ValP;
                                isUniW = true;
                            }
                        }
                        
                        for (int m = 0; m < impDaten.PartdisLoadList.Count; m++)
                        {
                            if (impDaten.PartdisLoadList[m].Loadcase == loadcase)
                            {
                                isLocW = true;
                                break;
                            }
                        }
                    }
                    // Without partial loads, element types 18 to 24 and combinations without
                    // uniform load get a file holding only a 0 count; for types 18, 19, 20, 23 and
                    // 24 InitElementParameter writes the uniform load into z88ELP.lcN instead.
                    if (!isLocW)
                    {
                        if (this.eleType == 18 || this.eleType == 19 || this.eleType == 20 || this.eleType == 21 ||
                          this.eleType == 22 || this.eleType == 23 || this.eleType == 24 || !isUniW)
                        {
                            string z88i5lc = string.Format("{0}z88i5.lc{1}", this.projectPath, i + 1);
                            if (File.Exists(z88i5lc))
                                File.Delete(z88i5lc);

                            if (!isLocW)
                            {
                                using (StreamWriter sw = File.CreateText(z88i5lc))
                                {
                                    sw.WriteLine("0");
                                    sw.Flush();
                                    sw.Close();
                                }
                                continue;
                            }
                        }
                    }
                    

                    if (isUniW || isLocW)
                    {
                        List<Z88DistributedLoad> distload = new List<Z88DistributedLoad>();
                        for (int j = 0; j < elen; j++)
                        {
                            Z88Element zElement = this.elementList[j];

                            // Only elements on the local top face get a load: for an element with
                            // a defined z, the top is Panelthick plus every non-negative
                            // strengthening containing its centre, and the element is skipped when
                            // its first node lies more than 0.1 from that top. Elements whose
                            // first node has NaN as z skip this test, and an element whose centre
                            // cannot be computed gets no load.
                            double z = this.impDaten.Panelthick;
                            double zbottom = 0.0;

                            double meshthickmax = 0.1;
                            C2DPoint eestpt;
                            if (zElement.GetXYCenter(out eestpt))
                            {
                                if (!double.IsNaN(zElement.Nodes[0].Z))
                                {
                                    for (int k = 0; k < impDaten.StrentheningPolygonList.Count; k++)
                                    {
                                        if (PointInPolygon(impDaten.StrentheningPolygonList[k], eestpt))
                                        {
                                            double st = impDaten.StrentheningThickList[k];
                                            if (st < 0.0)
                                                zbottom += st;
                                            else
                                                z += st;
                                        }
                                    }
                                    if (Math.Abs(zElement.Nodes[0].Z - z) > meshthickmax)
                                        continue;
                                }

                                double valp = uniform;
                                // A partial load counts only when its load case belongs to this
                                // combination and its polygon contains the element centre; several
                                // such loads add up.
                                if (isLocW)
                                {
                                    for (int k = 0; k < impDaten.PartdisloadPolygonList.Count; k++)
                                    {
                                        if (LoadcaseList.Contains(impDaten.PartdisLoadList[k].Loadcase))
                                        {
                                            if (PointInPolygon(impDaten.PartdisloadPolygonList[k], eestpt))
                                            {
                                                double d = impDaten.PartdisLoadList[k].ValP;
                                                valp += d;
                                            }
                                        }
                                    }
                                }

                                // Elements left with zero load are not written, so the count line
                                // counts loaded elements only.
                                if (valp == 0)
                                    continue;

                                Z88DistributedLoad ele_load = new Z88DistributedLoad();
                                ele_load.ElementNr = zElement.Nr;
                                ele_load.ElementTyp = zElement.Type;
                                // The load case written is the combination number i + 1, not an
                                // imported load case.
                                ele_load.Loadcase = i + 1;
                                ele_load.ValP = valp;
                                // The node numbers written with the load depend on the element
                                // type: the first four for type 1, positions 0 to 3 and 8 to 11
                                // for type 10, all of them for types 21 to 24, and none for any
                                // other type.
                                switch (zElement.Type)
                                {
                                    case 1:
                                        ele_load.NodeNrs.Add(zElement.NodeNrs[0]);
                                        ele_load.NodeNrs.Add(zElement.NodeNrs[1]);
                                        ele_load.NodeNrs.Add(zElement.NodeNrs[2]);
                                        ele_load.NodeNrs.Add(zElement.NodeNrs[3]);
                                        break;
                                    case 10:
                                        ele_load.NodeNrs.Add(zElement.NodeNrs[0]);
                                        ele_load.NodeNrs.Add(zElement.NodeNrs[1]);
                                        ele_load.NodeNrs.Add(zElement.NodeNrs[2]);
                                        ele_load.NodeNrs.Add(zElement.NodeNrs[3]);
                                        ele_load.NodeNrs.Add(zElement.NodeNrs[8]);
                                        ele_load.NodeNrs.Add(zElement.NodeNrs[9]);
                                        ele_load.NodeNrs.Add(zElement.NodeNrs[10]);
                                        ele_load.NodeNrs.Add(zElement.NodeNrs[11]);
                                        break;
                                    case 21:
                                    case 22:
                                    case 23:
                                    case 24:
                                        for (int k = 0; k < zElement.NodeNrs.Count; k++)
                                            ele_load.NodeNrs.Add(zElement.NodeNrs[k]);
                                        break;
                                    default:
                                        break;
                                }

                                distload.Add(ele_load);
                            }
                        }
                        string z88i5lc = string.Format("{0}z88i5.lc{1}", this.projectPath, i + 1);
                        if (File.Exists(z88i5lc))
                            File.Delete(z88i5lc);
                        using (StreamWriter sw = File.CreateText(z88i5lc))
                        {
                            sw.WriteLine(distload.Count);

                            for (int j = 0; j < distload.Count; j++)
                            {
                                sw.WriteLine(distload[j].StringLine());
                            }
                            sw.Flush();
                            sw.Close();
                        }
                    }
                }
            }
            catch (System.Exception ex)
            {
                string s = String.Format("Unexpected Exception in Z88Calculation::InitSurfaceLoads: {0}", ex.Message);
                System.Diagnostics.Trace.WriteLine(s, "Z88Calculation");
                throw new System.Exception(s, ex.InnerException);
            }
        }

        /// <summary>
        /// Writes z88Mat.txt, which assigns a material name to ranges of element numbers, and one
        /// file per imported material holding its StringLine.
        /// </summary>
        private void InitMaterial()
        {
            try
            {
                string pmaterial = impDaten.Panelmat;
                // Without a panel material nothing is written, not even the material files.
                if (pmaterial == null || pmaterial == "")
                    return;
                // Each of \ / : * ? " < > | is replaced by an underscore so the name can serve as
                // a file name on Windows; Z88Material then gives the Name that is written.
                pmaterial = pmaterial.Replace('\\', '_');
                pmaterial = pmaterial.Replace('/', '_');
                pmaterial = pmaterial.Replace(':', '_');
                pmaterial = pmaterial.Replace('*', '_');
                pmaterial = pmaterial.Replace('?', '_');
                pmaterial = pmaterial.Replace('"', '_');
                pmaterial = pmaterial.Replace('<', '_');
                pmaterial = pmaterial.Replace('>', '_');
                pmaterial = pmaterial.Replace('|', '_');
                pmaterial = new Z88Material(pmaterial).Name;

                List<string> matronedlist = new List<string>();
                // For types 1 and 10 with strengthening, each element takes the panel or a
                // strengthening material by the same centre and mid-height test as in
                // InitBoundaryConditions. Consecutive elements with the same name form one line
                // "start end name" with 1-based element numbers, so names A, A, B, B, A give "1 2
                // A", "3 4 B" and "5 5 A".
                if (this.eleType == 1 || this.eleType == 10)
                {
                    if (impDaten.StrentheningPolygonList.Count > 0)
                    {
                        List<string> strlist = new List<string>();
                        for (int i = 0; i < this.elementList.Count; i++)
                        {
                            Z88Element e = elementList[i];
                            double z = this.impDaten.Panelthick;
                            double zbottom = 0.0;
                            // The raw panel name is taken again for each element because pmaterial
                            // still holds the sanitised name of the previous one.
                            pmaterial = this.impDaten.Panelmat;
                            C2DPoint eestpt;
                            if (e.GetXYCenter(out eestpt))
                            {
                                for (int j = 0; j < impDaten.StrentheningPolygonList.Count; j++)
                                {
                                    if (PointInPolygon(impDaten.StrentheningPolygonList[j], eestpt))
                                    {
                                        double st = impDaten.StrentheningThickList[j];
                                        z = (e.Nodes[0].Z + e.Nodes[4].Z) / 2.0;
                                        if (z > this.impDaten.Panelthick && z < this.impDaten.Panelthick + st ||
                                            z < zbottom && z > zbottom + st)
                                        {
                                            pmaterial = impDaten.StrentheningMatList[j];
                                            break;
                                        }
                                    }
                                }
                            }
                            pmaterial = pmaterial.Replace('\\', '_');
                            pmaterial = pmaterial.Replace('/', '_');
                            pmaterial = pmaterial.Replace(':', '_');
                            pmaterial = pmaterial.Replace('*', '_');
                            pmaterial = pmaterial.Replace('?', '_');
                            pmaterial = pmaterial.Replace('"', '_');
                            pmaterial = pmaterial.Replace('<', '_');
                            pmaterial = pmaterial.Replace('>', '_');
                            pmaterial = pmaterial.Replace('|', '_');
                            pmaterial = new Z88Material(pmaterial).Name;
                            strlist.Add(pmaterial);
                        }

                        int start = 1;
                        int end = 1;
                        string matstrld = strlist[0];
                        for (int i = 0; i < strlist.Count; i++)
                        {
                            if (strlist[i] != matstrld)
                            {
                                end = i;
                                matronedlist.Add(string.Format("{0} {1} {2}", start, end, matstrld));
                                start = i + 1;
                                matstrld = strlist[i];
                            }
                        }
                        matronedlist.Add(string.Format("{0} {1} {2}", start, strlist.Count, matstrld));
                    }
                    else
                        matronedlist.Add(string.Format("1 {0} {1}", this.elementList.Count, pmaterial));
                }
                else
                    matronedlist.Add(string.Format("1 {0} {1}", this.elementList.Count, pmaterial));

                // z88Mat.txt starts with the number of range lines that follow.
                string filename1 = this.projectPath + "z88Mat.txt";
                if (File.Exists(filename1))
                    File.Delete(filename1);
                using (StreamWriter sw = File.CreateText(filename1))
                {
                    sw.WriteLine("{0}", matronedlist.Count);
                    for (int i = 0; i < matronedlist.Count; i++)
                        sw.WriteLine("{0}", matronedlist[i]);
                    sw.Flush();
                    sw.Close();
                }

                // Every material in MatList gets its own file in the project folder, named after
                // its sanitised name with no extension added and replaced when it exists.
                int matcnt = this.impDaten.MatList.Count;
                for (int i = 0; i < matcnt; i++)
                {
                    pmaterial = this.impDaten.MatList[i].Name;
                    pmaterial = pmaterial.Replace('\\', '_');
                    pmaterial = pmaterial.Replace('/', '_');
                    pmaterial = pmaterial.Replace(':', '_');
                    pmaterial = pmaterial.Replace('*', '_');
                    pmaterial = pmaterial.Replace('?', '_');
                    pmaterial = pmaterial.Replace('"', '_');
                    pmaterial = pmaterial.Replace('<', '_');
                    pmaterial = pmaterial.Replace('>', '_');
                    pmaterial = pmaterial.Replace('|', '_');
                    filename1 = this.projectPath;
                    filename1 += pmaterial;
                    if (File.Exists(filename1))
                        File.Delete(filename1);
                    using (StreamWriter sw = File.CreateText(filename1))
                    {
                        sw.WriteLine(this.impDaten.MatList[i].StringLine());
                        sw.Flush();
                        sw.Close();
                    }
                }
            }
            catch (System.Exception ex)
            {
                string s = String.Format("Unexpected Exception in Z88Calculation::InitMaterial: {0}", ex.Message);
                System.Diagnostics.Trace.WriteLine(s, "Z88Calculation");
                throw new System.Exception(s, ex.InnerException);
            }
        }

        /// <summary>
        /// Writes z88ELP.txt with one group line for all elements, its form chosen by element type.
        /// For types 18, 19, 20, 23 and 24 it writes a z88ELP.lcN per combination instead, with
        /// thickness groups and the uniform surface load, and z88ELP.txt then holds only its count
        /// line until Calculate copies an lcN file over it.
        /// </summary>
        private void InitElementParameter()
        {
            try
            {
                string filename = this.projectPath + "z88ELP.txt";
                if (File.Exists(filename))
                    File.Delete(filename);

                // The panel thickness is written for types 3, 7, 11 and 14 and for single-group
                // lines of the thickness-based types.
                double Z = this.impDaten.Panelthick;
                using (StreamWriter sw = File.CreateText(filename))
                {
                    sw.WriteLine("1");

                    switch (this.eleType)
                    {
                        case 1:
                        case 6:
                        case 8:
                        case 10:
                        case 12:
                        case 15:
                        case 16:
                        case 17:
                        case 21:
                        case 22:
                            {
                                // For these types the group line carries only the element range,
                                // "1 N" followed by zeros, where N is the element count.
                                sw.WriteLine("1 {0} 0 0 0 0 0 0 0", this.elementList.Count);
                                break;
                            }

                        case 18:
                        case 19:
                        case 20:
                        case 23:
                        case 24:
                            {
                                // With strengthening, each element's thickness is Panelthick plus
                                // every strengthening containing its centre, negative ones
                                // included; consecutive elements within 0.1 of the first thickness
                                // of their group share a line, so 200, 200, 250 give "1 2 200" and
                                // "3 3 250".
                                List<string> thiklist = new List<string>();
                                if (impDaten.StrentheningPolygonList.Count > 0)
                                { 
                                    //Proofing for Elementthick
                                    List<double> thiklistreal = new List<double>();
                                    for (int i = 0; i < this.elementList.Count; i++)
                                    {
                                        Z88Element e = elementList[i];
                                        double z = this.impDaten.Panelthick;
                                        C2DPoint eestpt;
                                        if (e.GetXYCenter(out eestpt))
                                        {
                                            for (int j = 0; j < impDaten.StrentheningPolygonList.Count; j++)
                                            {
                                                if (PointInPolygon(impDaten.StrentheningPolygonList[j], eestpt))
                                                {
                                                    double st = impDaten.StrentheningThickList[j];
                                                    z += st;
                                                }
                                            }
                                        }
                                        thiklistreal.Add(z);
                                    }
                                    double first = thiklistreal[0];
                                    int start = 1;
                                    int end = 1;
                                    for (int i = 0; i < thiklistreal.Count; i++)
                                    {
                                        if (Math.Abs(thiklistreal[i] - first) > 0.1)
                                        {
                                            end = i;
                                            thiklist.Add(string.Format("{0} {1} {2}", start, end, first));
                                            start = i + 1;
                                            first = thiklistreal[i];
                                        }
                                    }
                                    thiklist.Add(string.Format("{0} {1} {2}", start, thiklistreal.Count, first));
                                }
                                else
                                    thiklist.Add(string.Format("1 {0} {1}", this.elementList.Count, Z));

                                // The uniform load of a combination is the sum of its distributed
                                // loads, but the scan stops at the first load case that has a
                                // partial load, keeping only the sum of the cases before it.
                                for (int i = 0; i < impDaten.LoadCombinationList.Count; i++)
                                {
                                    List<int> LoadcaseList = impDaten.LoadCombinationList[i];
                                    double uniform = 0.0;
                                    for (int j = 0; j < LoadcaseList.Count; j++)
                                    {
                                        bool isLocW = false;
                                        int loadcase = LoadcaseList[j];
                                        for (int k = 0; k < impDaten.PartdisLoadList.Count; k++)
                                        {
                                            if (impDaten.PartdisLoadList[k].Loadcase == loadcase)
                                            {
                                                isLocW = true;
                                                break;
                                            }
                                        }
                                        if (isLocW)
                                            break;

                                        for (int k = 0; k < impDaten.DisttributedLoadList.Count; k++)
                                        {
                                            if (impDaten.DisttributedLoadList[k].Loadcase == loadcase)
                                            {
                                                uniform += impDaten.DisttributedLoadList[k].ValP;
                                            }
                                        }                                       
                                    }
                                    string filename1 = string.Format("{0}z88ELP.lc{1}", this.projectPath, i + 1);
                                    if (File.Exists(filename1))
                                        File.Delete(filename1);
                                    using (StreamWriter sw2 = File.CreateText(filename1))
                                    {
                                        sw2.WriteLine("{0}", thiklist.Count);
                                        for (int j = 0; j < thiklist.Count; j++)
                                        {
                                            // A non-zero uniform load follows the thickness in
                                            // invariant format, as in "1 2 200 0.5 0 0 0 0 0";
                                            // otherwise that column is 0.
                                            if (uniform != 0.0)
                                                sw2.WriteLine("{0} {1} 0 0 0 0 0", thiklist[j],
                                                    uniform.ToString(CultureInfo.InvariantCulture));
                                            else
                                                sw2.WriteLine("{0} 0 0 0 0 0 0", thiklist[j]);
                                        }
                                        sw2.Flush();
                                        sw2.Close();
                                    }
                                }
                                break;
                            }
                        case 3:
                        case 7:
                        case 11:
                        case 14:
                            {
                                // For types 3, 7, 11 and 14 the panel thickness goes into the
                                // third column of the single group line.
                                sw.WriteLine("1 {0} {1} 0 0 0 0 0 0", this.elementList.Count, Z);
                                break;
                            }
                        default:
                            {
                                sw.WriteLine("1 {0} 0 0 0 0 0 0 0", this.elementList.Count);
                                break;
                            }
                    }
                    sw.Flush();
                    sw.Close();
                }
            }
            catch (System.Exception ex)
            {
                string s = String.Format("Unexpected Exception in Z88Calculation::InitElementParameter: {0}", ex.Message);
                System.Diagnostics.Trace.WriteLine(s, "Z88Calculation");
                throw new System.Exception(s, ex.InnerException);
            }
        }

        /// <summary>
        /// Writes z88Int.txt with a count line and one line "1 N a b" for all N elements, where the
        /// pair a b depends only on the element type: 2 2 for types 1 and 20, 3 3 for type 10 and
        /// for types not listed, 4 4 for 16 and 19, and 1 1 for types 2 to 6, 9, 13 and 17.
        /// </summary>
        private void InitItergrationFile()
        {
            try
            {
                
                string filename = this.projectPath + "z88Int.txt";
                if (File.Exists(filename))
                    File.Delete(filename);
                using (StreamWriter sw = File.CreateText(filename))
                {
                    sw.WriteLine("1");

                    switch (this.eleType)
                    {
                        case 1:
                            {
                                sw.WriteLine("1 {0} 2 2", this.elementList.Count);
                                break;
                            }

                        case 10:
                            {
                                sw.WriteLine("1 {0} 3 3", this.elementList.Count);
                                break;
                            }
                        case 19: //Scheibenelement quadratisch achtknotig, zwei Freiheitsgrade(x,y)
                            {
                                sw.WriteLine("1 {0} 4 4", this.elementList.Count);
                                break;
                            }
                        case 20: //Scheibenelement quadratisch viereckig achtknotig, zwei Freiheitsgrade(x,y)
                            {
                                sw.WriteLine("1 {0} 2 2", this.elementList.Count);
                                break;
                            }
                        case 2://ebenes Balkenelement, Lagerung parallel zur x-z-Ebene
                        case 3://ebenes Balkenelement, Lagerung parallel zur y-z-Ebene
                        case 4://räumliches Balkenelement, Verformungsberechnung nach Theorie 1.Ordnung
                        case 5://räumliches Balkenelement, Verformungsberechnung nach Theorie 2.Ordnung
                        case 6:
                        case 9:
                        case 13:
                        case 17:
                            {
                                sw.WriteLine("1 {0} 1 1", this.elementList.Count);
                                break;
                            }
                        
                        case 16:
                            {
                                sw.WriteLine("1 {0} 4 4", this.elementList.Count);
                                break;
                            }
                        default:
                            {
                                sw.WriteLine("1 {0} 3 3", this.elementList.Count);
                                break;
                            }
                    }
                    sw.Flush();
                    sw.Close();
                }
            }
            catch (System.Exception ex)
            {
                string s = String.Format("Unexpected Exception in Z88Calculation::InitItergrationFile: {0}", ex.Message);
                System.Diagnostics.Trace.WriteLine(s, "Z88Calculation");
                throw new System.Exception(s, ex.InnerException);
            }
        }

        /// <summary>
        /// Initialisierung der Temperatur-Randbedingungen
        /// </summary>
        private void InitTempBoundarycondition()
        {
            // Writes temperature conditions per load combination for the thermal solver and marks
            // those combinations Thermal; once past the first check, it always rewrites z88ti5.txt
            // with a zero count.
            try
            {
                // With fewer than two temperature conditions nothing is written and every
                // combination stays linear.
                if (impDaten.TempbcList.Count < 2)
                    return;

                string filename = this.projectPath + "z88ti2.txt";
                if (File.Exists(filename))
                    File.Delete(filename);

                double plthick = impDaten.Panelthick;  //Plattenunterseite Z-Koordinate
                double plbottom = 0.0;

                // Nodes within 0.001 of Panelthick in z form the top list and nodes within 0.001
                // of 0 the bottom list; nodes at any other height, such as on strengthening faces,
                // get no temperature.
                List<int> plthicklist = new List<int>();
                List<int> plbottomlist = new List<int>();
                foreach (Z88Node n in this.nodelist)
                {
                    if (System.Math.Abs(n.Z - plthick) < 0.001)
                    {
                        plthicklist.Add(n.Nr);
                    }
                    else if (System.Math.Abs(n.Z - plbottom) < 0.001)
                    {
                        plbottomlist.Add(n.Nr);
                    }
                }
                
                for (int i = 0; i < impDaten.LoadCombinationList.Count; i++)
                {
                    List<int> LoadcaseList = impDaten.LoadCombinationList[i];

                    List<Z88BoundaryConditon> bdmpln = new List<Z88BoundaryConditon>();
                    for (int j = 0; j < LoadcaseList.Count; j++)
                    {

                        int loadcase = LoadcaseList[j];
                        // Conditions are read in pairs, k and k + 1, and only the first of a pair
                        // is checked against the load case; the first value is meant for the top
                        // list and the second for the bottom list, and an odd last entry is never
                        // used.
                        for (int k = 0; k < impDaten.TempbcList.Count - 1; k += 2)
                        {
                            //Unterseite
                            if (impDaten.TempbcList[k].Loadcase == loadcase)
                            {
                                bdmpln.Add(impDaten.TempbcList[k]);
                                bdmpln.Add(impDaten.TempbcList[k + 1]);
                            }
                        }

                    }
                    // A combination with no matching pair gets no z88ti2.lcN and stays linear.
                    if (bdmpln.Count < 2)
                        continue;

                    filename = string.Format("{0}z88ti2.lc{1}", this.projectPath, i + 1);
                    using (StreamWriter sw = File.CreateText(filename))
                    {
                        // The count is one line per listed node per pair: three top and three
                        // bottom nodes with one pair give 6 lines, each "node 2 value", top nodes
                        // with the pair's first value and bottom nodes with its second.
                        sw.WriteLine("{0}", (plthicklist.Count + plbottomlist.Count) * (bdmpln.Count / 2));

                        for (int k = 0; k < bdmpln.Count - 1; k += 2)
                        {
                            for (int j = 0; j < plthicklist.Count; j++)
                            {
                                sw.WriteLine("{0} 2 {1}", plthicklist[j], bdmpln[k].Val);
                            }
                            for (int j = 0; j < plbottomlist.Count; j++)
                                sw.WriteLine("{0} 2 {1}", plbottomlist[j], bdmpln[k + 1].Val);
                        }
                        sw.Flush();
                        sw.Close();
                    }

                    // The combination is marked thermal only after its file exists, so Calculate
                    // looks for z88ti2.lcN exactly where one was written.
                    analyseTypeOfLC[i] = EAnalysisType.Thermal;
                }
                filename = this.projectPath + "z88ti5.txt";
                if (File.Exists(filename))
                    File.Delete(filename);
                using (StreamWriter sw1 = File.CreateText(filename))
                {
                    sw1.WriteLine("0");
                    sw1.Flush();
                    sw1.Close();
                }
            }
            catch (System.Exception ex)
            {
                string s = String.Format("Unexpected Exception in Z88Calculation::InitTempBoundarycondition: {0}", ex.Message);
                System.Diagnostics.Trace.WriteLine(s, "Z88Calculation");
                throw new System.Exception(s, ex.InnerException);
            }
        }
        #endregion
        #region 一定范围内的块（Super-Element）的划沙

        /// <summary>
        /// Get Points of Super-net
        /// </summary>
        /// <returns></returns>
        private List<C2DPointSet> GetPointsOfSuperNet()
        {
            // Builds the grid the superelements are laid on and returns its points grouped into
            // columns of equal x. It draws vertical and horizontal lines through the distinct
            // coordinates of the imported nodes, adds rim vertices and the points where lines
            // cross the panel rim, derives final x and y lists from those points and takes every
            // crossing of the final lines as a grid point.
            try
            {
                // A coordinate is added only when mydoubleCompare(0.5) does not call it equal to
                // one already in the list.
                mydoubleCompare cp = new mydoubleCompare(0.5);
                List<double> xlist = new List<double>();
                List<double> ylist = new List<double>();
                foreach (C2DPoint pt in impDaten.NodeSet)
                {
                    if (!xlist.Contains(pt.x, cp))
                        xlist.Add(pt.x);
                    if (!ylist.Contains(pt.y, cp))
                        ylist.Add(pt.y);
                }
                xlist.Sort();
                ylist.Sort();
                nodePts.Clear();

                // The lines reach 10 units beyond the outermost coordinates so their crossings
                // with the rim lie inside them; an empty NodeSet makes First throw here, which
                // ends the run through the catch.
                double xmin = xlist.First() - 10.0;
                double xmax = xlist.Last() + 10.0;
                double ymin = ylist.First() - 10.0;
                double ymax = ylist.Last() + 10.0;

                C2DLineBaseSet yLnes = new C2DLineBaseSet();
                foreach (double xx in xlist)
                {
                    double xd = (double)xx;
                    yLnes.Add(new C2DLine(xd, ymin, xd, ymax));
                }
                C2DLineBaseSet xLnes = new C2DLineBaseSet();
                foreach (double yy in ylist)
                {
                    double yd = (double)yy;
                    xLnes.Add(new C2DLine(xmin, yd, xmax, yd));
                }

                // The rim vertices are the first grid points, so every corner of the panel is part
                // of the grid.
                impDaten.PanelPolygon.Rim.GetPointsCopy(nodePts);
                foreach (C2DLineBase l in yLnes)
                {
                    C2DLine line = (C2DLine)l;
                    List<C2DPoint> cpslist = new List<C2DPoint>();
                    // Where a vertical line meets the rim at a height not exactly in ylist, a
                    // horizontal line is added there, so that rim point also gets a horizontal
                    // grid line; the loop below then crosses those added lines with the rim as
                    // well.
                    if (impDaten.PanelPolygon.Rim.Crosses(line, cpslist))
                    {
                        nodePts.AddCopy(cpslist);

                        foreach (C2DPoint pt in cpslist)
                        {
                            if (ylist.IndexOf(pt.y) < 0)
                            {
                                xLnes.Add(new C2DLine(xmin, pt.y, xmax, pt.y));
                                if (!ylist.Contains(pt.y, cp))
                                    ylist.Add(pt.y);
                            }
                        }
                    }
                }
                foreach (C2DLineBase l in xLnes)
                {
                    C2DLine line = (C2DLine)l;
                    List<C2DPoint> cpslist = new List<C2DPoint>();
                    if (impDaten.PanelPolygon.Rim.Crosses(line, cpslist))
                    {
                        nodePts.AddCopy(cpslist);
                    }
                }

                PointLeftToRightThenBoottomToTop pl = new PointLeftToRightThenBoottomToTop();
                nodePts.Sort(pl);
                nodePts.RemoveRepeatedPoints();


                // The x list is rebuilt from neighbouring points of the sorted set, keeping one
                // value per run whose x differs by no more than 0.0001; the y list is built the
                // same way from neighbouring points, which in this order need not be grouped by y,
                // and both are sorted afterwards.
                xlist.Clear();
                for (int i = 0; i < nodePts.Count - 1; i++)
                {
                    if (Math.Abs(nodePts[i].x - nodePts[i + 1].x) > 0.0001)
                    {
                        xlist.Add(nodePts[i].x);
                        if (i + 1 == nodePts.Count - 1)
                            xlist.Add(nodePts[i+1].x);
                    }
                    else
                    {
                        if (i + 1 == nodePts.Count - 1)
                            xlist.Add(nodePts[i+1].x);
                    }
                }

                ylist.Clear();
                for (int i = 0; i < nodePts.Count-1;i++ )
                {
                    if (Math.Abs(nodePts[i].y - nodePts[i + 1].y) > 0.0001)
                    {
                        ylist.Add(nodePts[i].y);
                        if (i + 1 == nodePts.Count - 1)
                            ylist.Add(nodePts[i + 1].y);
                    }
                    else
                    {
                        if (i + 1 == nodePts.Count - 1)
                            ylist.Add(nodePts[i + 1].y);
                    }
                }

                yLnes.Clear();
                foreach (double xx in xlist)
                {
                    double xd = (double)xx;
                    yLnes.Add(new C2DLine(xd, ymin, xd, ymax));
                }

                xLnes.Clear();
                foreach (double yy in ylist)
                {
                    double yd = (double)yy;
                    xLnes.Add(new C2DLine(xmin, yd, xmax, yd));
                }

                // Every final vertical line is crossed with every final horizontal line, so grid
                // points also fall outside the panel; the cells around them are dropped later by
                // the rim tests in the CreateSuperElement methods.
                foreach (C2DLineBase l1 in yLnes)
                {
                    C2DLine yline = (C2DLine)l1;
                    foreach (C2DLine xline in xLnes)
                    {
                        List<C2DPoint> cpslist = new List<C2DPoint>();
                        if (xline.Crosses(yline, cpslist))
                        {
                            nodePts.AddCopy(cpslist[0]);
                        }
                    }
                }

                nodePts.Sort(pl);
                nodePts.RemoveRepeatedPoints();

                xlist.Sort();
                ylist.Sort();
                List<C2DPointSet> pntslist = new List<C2DPointSet>();
                C2DPointSet pntset=new C2DPointSet();
                pntset.Add(nodePts[0]);
                // Points are grouped into columns: a point within 0.0001 in x of the previous one
                // joins the current column unless it lies within 0.01 of that column's last point,
                // and any other point starts a new column. The CreateSuperElement methods walk
                // neighbouring columns pairwise.
                for (int i = 1; i < nodePts.Count;i++ )
                {
                    if (Math.Abs(nodePts[i].x - nodePts[i - 1].x) < 0.0001)
                    {
                        if (pntset.Last().Distance(nodePts[i]) > 0.01) pntset.Add(nodePts[i]);
                    }
                    else
                    {
                        pntslist.Add(pntset);
                        pntset = new C2DPointSet();
                        pntset.Add(nodePts[i]);
                    }
                }
                pntslist.Add(pntset);
                return pntslist;

            }
            catch (System.Exception ex)
            {
                string s = string.Format("Unexpected Exception in Z88Calculation::GetPointsOfSuperNet: {0}", ex.Message);
                System.Diagnostics.Trace.WriteLine(s, "Z88Calculation");
                throw new System.Exception(s, ex.InnerException);
            }
        }

        /// <summary>
        /// Writes z88ni.txt: a header line, one line per merged node, two lines per superelement
        /// from StringLine1 and StringLine2, then for each superelement StringLine1 again followed
        /// by its subdivision counts. Node numbers in the file are positions in z88nodes, the same
        /// numbers the CreateSuperElement methods stored in NodeNrs.
        /// </summary>
        private void WriteZ88Ni(List<Z88Element> superElementList)
        {
            try
            {
                int n = z88nodes.Count;
                int elen = superElementList.Count;
                int hfd = 0;
                int fdoffst = 3;
                // The freedom total in the header is the sum over all nodes; nodes built by the
                // CreateSuperElement methods carry 3 each, so 100 nodes give 300. Only when the
                // sum is 0 is it estimated as a per-type count times the node count.
                foreach (Z88Node node in this.z88nodes)
                {
                    hfd += node.Freedom;
                }

                if (hfd == 0)
                {
                    switch (this.eleType)
                    {
                        case 1:
                        case 4:
                        case 10:
                        case 13:
                        case 16:
                        case 17:
                        case 18:
                        case 19:
                        case 20:
                        case 21:
                        case 22:
                            fdoffst = 3;
                            break;
                        case 2:
                        case 5:
                        case 23:
                        case 24:
                            fdoffst = 6;
                            break;
                        case 3:
                        case 6:
                        case 7:
                        case 8:
                        case 9:
                        case 11:
                        case 12:
                        case 14:
                        case 15:
                            fdoffst = 2;
                            break;
                        default:
                            fdoffst = 0;
                            break;

                    }
                    hfd = fdoffst * n;
                }

                // The first header field is 3 for element types 1, 10 and 21 and 2 for every other
                // type.
                int isoptypenr = 2;
                switch (this.eleType)
                {
                    case 1:
                    case 10:
                    case 21:
                        isoptypenr = 3;
                        break;
                    case 7:
                    case 8:
                    case 11:
                    case 12:
                    case 20:
                        isoptypenr = 2;
                        break;
                    case 9:
                        break;
                }

                string filename1 = this.projectPath + "z88ni.txt";
                if (File.Exists(filename1))
                    File.Delete(filename1);

                using (StreamWriter sw = File.CreateText(filename1))
                {
                    // The header holds that field, the node count, the element count and the
                    // freedom total, followed by fixed zeros and a text marker.
                    sw.WriteLine("{0} {1} {2} {3} 0 0 0 Z88NI.TXT,produced by SellaVia.Z88", isoptypenr, n, elen, hfd);
                    for (int i = 0; i < this.z88nodes.Count; i++)
                    {
                        // Coordinates use the invariant culture and six decimals in exponent form,
                        // so 12.5 becomes "1.250000E+001" whatever the thread's culture.
                        string x = this.z88nodes[i].X.ToString(("0.000000E+000"), CultureInfo.InvariantCulture.NumberFormat);
                        string y = this.z88nodes[i].Y.ToString(("0.000000E+000"), CultureInfo.InvariantCulture.NumberFormat);
                        string z = this.z88nodes[i].Z.ToString(("0.000000E+000"), CultureInfo.InvariantCulture.NumberFormat);

                        sw.WriteLine(string.Format("{0,5} {1} {2} {3} {4}", i + 1, this.z88nodes[i].Freedom, x, y, z));
                    }

                    for (int i = 0; i < superElementList.Count; i++)
                    {
                        sw.WriteLine("{0}", superElementList[i].StringLine1(false));
                        sw.WriteLine("{0}", superElementList[i].StringLine2());
                    }
                    #region StringLine3 Info-Zeilennummer=1

                    for (int i = 0; i < superElementList.Count; i++)
                    {
                        sw.WriteLine("{0}", superElementList[i].StringLine1(false));
                    
                        int X = 1, Y = 1, Z = 0;
                        List<Z88Node> nodelist = superElementList[i].Nodes;
                        C2DRect bndRectXY = new C2DRect();
                        // Two boxes are grown over the element's nodes: one in x and y for the
                        // plan counts, and one in x and z whose height is the element's extent in
                        // z.
                        bndRectXY.Set(new C2DPoint(nodelist[0].X,nodelist[0].Y));
                        C2DRect bndRectXZ = new C2DRect();
                        bndRectXZ.Set(new C2DPoint(nodelist[0].X, nodelist[0].Z));
                        for (int j = 1; j < nodelist.Count; j++)
                        {
                            bndRectXY.ExpandToInclude(new C2DPoint(nodelist[j].X,nodelist[j].Y));
                            bndRectXZ.ExpandToInclude(new C2DPoint(nodelist[j].X,nodelist[j].Z));
                        }
                        // Plan counts are rounded to the nearest whole number of meshWidth steps
                        // and raised to at least 1: a superelement 1000 wide with meshWidth 50
                        // gives 20, and one 20 wide gives floor(0.4 + 0.5) = 0, raised to 1.
                        X =Convert.ToInt32(Math.Floor(bndRectXY.Width() / meshWidth + 0.5));
                        Y = Convert.ToInt32(Math.Floor(bndRectXY.Height() / meshWidth + 0.5));
                        // A superelement flatter than 0.1 in z, such as the planar type 20
                        // elements at z = 0, gets only x and y counts. Layered elements get a
                        // third count from meshThick, at least 1. Example: a 200-thick layer with
                        // meshThick 50 gives 4, and the line reads "20E 2E 4E".
                        if (Math.Abs(bndRectXZ.Height()) < 0.1)
                            Z = 0;
                        else
                            Z = Math.Max(1, Convert.ToInt32(Math.Floor(bndRectXZ.Height() / meshThick + 0.5)));
                        if (Z > 0 && Z < 1) Z = 1;
                        if (X < 1) X = 1;
                        if (Y < 1) Y = 1;
                        if (Z == 0)
                            sw.WriteLine("{0}E {1}E", X, Y);
                        else
                            sw.WriteLine("{0}E {1}E {2}E", X, Y, Z);
                    }
                    #endregion
                    sw.Flush();
                    sw.Close();
                }
                // Emptying z88nodes after writing lets the next CreateSuperElement call start a
                // fresh node list.
                this.z88nodes.Clear();

            }
            catch (System.Exception ex)
            {
                string s = String.Format("Unexpected Exception in Z88Calculation::WriteZ88Ni: {0}", ex.Message);
                System.Diagnostics.Trace.WriteLine(s, "Z88Calculation");
                throw new System.Exception(s, ex.InnerException);
            }
        }

        #endregion

        #region 统计信息

        /// <summary>
        /// Headings GetReactionForcesZ88 looks for in the solver output; FPAFEM.cfg can replace
        /// them through KEY_DE, KEY_EN, KEYTH_DE and KEYTH_EN, and a line must equal one of them
        /// exactly to start the table.
        /// </summary>
        private string key_nodal_de = "Die aufsummierten Knotenkraefte je Knoten";
        private string key_nodal_en = "the nodal sums for each node";
        private string key_nodalth_en = "nodal sums for each node";
        private string key_nodalth_de = "aufsummierte Knotenkraefte je Knoten";
        #endregion

        /// <summary>
        /// Grid points of the last GetPointsOfSuperNet call and the nodes of the mesh being built.
        /// </summary>
        private C2DPointSet nodePts;
        private List<Z88Node> z88nodes;

        /// <summary>
        /// Runs z88n.exe hidden in the project folder and waits for it. Without a z88n.log the
        /// method returns and no z88i1.txt appears; "###" lines in the log are thrown as one
        /// exception; otherwise z88structure.txt is renamed to z88i1.txt.
        /// </summary>
        private void NetGenerate()
        {
            ProcessStartInfo psinfo = new ProcessStartInfo();
            psinfo.CreateNoWindow = true;
            psinfo.FileName = z88Path + "z88n.exe";
            psinfo.WorkingDirectory = this.projectPath;
            psinfo.WindowStyle = ProcessWindowStyle.Hidden;


            try
            {
                // The old z88i1.txt is deleted first so a failed run cannot leave the previous
                // mesh in place, and so File.Move below does not meet an existing target, which it
                // refuses.
                string outputFileName = this.projectPath + "z88i1.txt";
                if (File.Exists(outputFileName))
                    File.Delete(outputFileName);

                using (Process process = Process.Start(psinfo))
                {
                    process.WaitForExit();

                    outputFileName = this.projectPath + "z88n.log";
                    if(!File.Exists(outputFileName))
                    {
                        return;
                    }
                    using (StreamReader sr = File.OpenText(outputFileName))
                    {
                        string s = "";
                        string line;
                        while((line = sr.ReadLine()) != null)
                        {
                            // A log line counts when it is longer than three characters and starts
                            // with "###"; its '#' characters become spaces and a newline is
                            // appended, so two such lines give a two-line message.
                            if (line.Length > 3 && line.Substring(0,3) == "###")
                            {
                                string temp = line.Replace('#', ' ');
                                temp.Trim();
                                temp += "\n";

                                s += temp;
                            }
                        }
                        // The mesher's "###" lines end the run with its own message, as z88r.log's do.
                        if (s != "")
                            throw new System.Exception(s);
                    }

                    string s1 = this.projectPath + "z88structure.txt";
                    string s2 = this.projectPath + "z88i1.txt";
                    // File.Move throws when z88structure.txt is missing, which ends the run
                    // through the catch below.
                    File.Move(s1, s2);
                }
            }
            catch (System.Exception ex)
            {
                string s = string.Format("Unexpected Exception in NetGenerate: {0}", ex.Message,"Z88Calculation");
                System.Diagnostics.Trace.WriteLine(s);
                throw new System.Exception(s, ex.InnerException);
            }
        }

        /// <summary>
        /// Runs z88r.exe twice in the project folder through the shell, first with "-t -" and then
        /// with "-c -", each followed by sSolver as in "-t -choly", waiting for each to exit. A
        /// failure to start shows a message box and rethrows the original exception; "###" lines in
        /// z88r.log after the second run become an exception that is shown and rethrown.
        /// </summary>
        private void SolverStarten()
        {
            ProcessStartInfo psinfo = new ProcessStartInfo();
            psinfo.UseShellExecute = true;
            psinfo.FileName = z88Path + "z88r.exe";
            psinfo.WindowStyle = ProcessWindowStyle.Hidden;
            psinfo.Arguments = "-t -";
            psinfo.Arguments += this.sSolver;
            psinfo.WorkingDirectory = this.projectPath;

            try
            {
                using (Process process = Process.Start(psinfo))
                {
                    process.WaitForExit();
                }
            }
            catch
            {
                string error = "unexperted exception. please see z88r.log for details.";
                MessageBox.Show(error, "Fehlmeldungen z88Solver",
                                       MessageBoxButtons.OK, MessageBoxIcon.Error);
                throw;
            }
            try
            {
                //Abspalten Merkmal erkennen
                string outputFileName = this.projectPath + "z88O4.txt";
                // z88O4.txt is deleted before the second run so a file left from an earlier
                // combination cannot be copied as this one's result.
                if (File.Exists(outputFileName))
                    File.Delete(outputFileName);

                // Arguments are replaced, not extended, so the second run gets only "-c -" and
                // sSolver.
                psinfo.Arguments = "-c -";
                psinfo.Arguments += this.sSolver;
                using (Process process = Process.Start(psinfo))
                {
                    process.WaitForExit();

                    // Without z88r.log the method returns normally and the output files are taken
                    // as they are.
                    outputFileName = this.projectPath + "z88r.log";
                    if (!File.Exists(outputFileName))
                    {
                        return;
                    }
                    using (StreamReader sr = File.OpenText(outputFileName))
                    {
                        string error = "";
                        string line;
                        while ((line = sr.ReadLine()) != null)
                        {
                            if (line.Length > 3 && line.Substring(0, 3) == "###")
                            {
                                string temp = line.Replace('#', ' ');
                                temp.Trim();
                                temp += "\n";

                                error += temp;
                            }
                        }
                        if (error != "")
                        {
                            throw new System.Exception(error);
                        }
                    }
                }
                
            }
            catch (System.Exception ex)
            {
                string error = string.Format("Unexpected Exception in SolverStarten: {0}, please see z88r.log for details", ex.Message,"Z88Calculation");
                System.Diagnostics.Trace.WriteLine(error);
                MessageBox.Show(error, "Fehlmeldungen z88Solver",
                                       MessageBoxButtons.OK, MessageBoxIcon.Error);
                throw;
            }

        }
        /// <summary>
        /// Runs z88thermo.exe the same two times with "-t -" and "-c -", without the shell and with
        /// z88th.log as the log. Failures to start show a message box and rethrow; the "###" text
        /// is collected inside the try and thrown after it, so it passes to Calculate without a
        /// message box.
        /// </summary>
        private void ThemoSolverStarten()
        {
            ProcessStartInfo psinfo = new ProcessStartInfo();
            psinfo.CreateNoWindow = true;
            psinfo.UseShellExecute = false;
            psinfo.FileName = z88Path + "z88thermo.exe";
            psinfo.Arguments = "-t -";
            psinfo.Arguments += this.sSolver;
            psinfo.WorkingDirectory = this.projectPath;
            psinfo.WindowStyle = ProcessWindowStyle.Hidden;

            try
            {
                using (Process process=Process.Start(psinfo))
                {
                    process.WaitForExit();
                }
            }
            catch
            {
                string error = "unexperted exception. please see z88th.log for details.";
                MessageBox.Show(error, "Fehlmeldungen z88themo",
                                       MessageBoxButtons.OK, MessageBoxIcon.Error);
                throw;
            }

            string thermoErrors = "";
            try
            {
                psinfo.Arguments = "-c -";
                psinfo.Arguments += this.sSolver;
                using (Process process = Process.Start(psinfo))
                {

                    process.WaitForExit();

                    // Without z88th.log the method returns normally and no log text is checked.
                    string outputFileName = this.projectPath + "z88th.log";
                    if (!File.Exists(outputFileName))
                    {
                        return;
                    }
                    using (StreamReader sr = File.OpenText(outputFileName))
                    {
                        string line;
                        while ((line = sr.ReadLine()) != null)
                        {
                            if (line.Length > 3 && line.Substring(0, 3) == "###")
                            {
                                string temp = line.Replace('#', ' ');
                                temp.Trim();
                                temp += "\n";

                                thermoErrors += temp;
                            }
                        }
                    }
                }
            }
            catch
            {
                string error = "unexperted exception. please see z88th.log for details.";
                MessageBox.Show(error, "Fehlmeldungen z88themo",
                                       MessageBoxButtons.OK, MessageBoxIcon.Error);
                throw;
            }
            // The "###" lines of z88th.log end the run, as z88r.log's do in SolverStarten.
            if (thermoErrors != "")
                throw new System.Exception(thermoErrors);
        }

        /// <summary>
        /// Fills reacFroces with one value per supported node for freedom freedomIndex in load
        /// combination loadcombinationNr, counted from 1, from the files Calculate saved in folder
        /// "lcN". A node contributes only when a condition in Boundaryconditions has its number,
        /// Flag 2 and this freedom index. Thermal combinations read z88TO6.txt and then subtract
        /// values from z88TO3.txt.
        /// </summary>
        public void GetReactionForcesZ88(int loadcombinationNr, int freedomIndex, Dictionary<int, double> reacFroces)
        {
            string LCPath;
            try
            {
                LCPath = string.Format("lc{0}", loadcombinationNr);
                string path = projectPath + LCPath;
                path += Path.DirectorySeparatorChar;
                // The names are those Calculate saved, so they also match where file names keep case.
                string filename = path + "z88O4.txt";
                // analyseTypeOfLC is indexed from 0, so combination 1 is entry 0; a number outside
                // the list throws and ends the call through the catch.
                if (analyseTypeOfLC[loadcombinationNr - 1] == EAnalysisType.Thermal)
                    filename = path + "z88TO6.txt";
                // A missing file calls Cancel, which does nothing when no run is active, and then
                // throws.
                if (!File.Exists(filename))
                {
                    string error = string.Format("Unexpected Exception in GetReactionForcesZ88: {0} does not exist", filename);
                    System.Diagnostics.Trace.WriteLine(error, "Z88Calculation");
                    Cancel();
                    throw new System.Exception(error);
                }

                // The dictionary is cleared first, so values from an earlier call are not mixed
                // in.
                reacFroces.Clear();
                string line;
                using (StreamReader sr = File.OpenText(filename))
                {
                    while ((line = sr.ReadLine()) != null)
                    {
                        // Reading starts at the first line equal to one of the four headings; the
                        // next four lines are skipped as the table's heading and every later line
                        // is a candidate row until the end of the file.
                        if (line == key_nodal_de || line == key_nodal_en ||
                            line == key_nodalth_de || line == key_nodalth_en)
                        {
                            line = sr.ReadLine();
                            line = sr.ReadLine();
                            line = sr.ReadLine();
                            line = sr.ReadLine();

                            char[] ans = new char[] { ' ' };
                            while ((line = sr.ReadLine()) != null)
                            {
                                string[] items = line.Split(ans, StringSplitOptions.RemoveEmptyEntries);

                                // A row starts with a node number; rows whose first field is not
                                // an integer, or whose number is outside the node list, are
                                // ignored, and the node is looked up at Nodelist[number − 1].
                                if (items.Count() > 0)
                                {
                                    int nodenr;
                                    if (int.TryParse(items[0], out nodenr))
                                    {
                                        if (nodenr > 0 && nodenr <= this.Nodelist.Count)
                                        {
                                            Z88Node node = this.Nodelist[nodenr - 1];

                                            foreach (Z88BoundaryConditon b in this.Boundaryconditions)
                                            {
                                                if (b.NodeNr == node.Nr && b.Flag == 2 &&
                                                    freedomIndex == b.FreedomIndex)
                                                {
                                                    // Field 0 is the node number, so the value for
                                                    // freedom index f is field f: in the row "12 0.0
                                                    // -3.5 1.2", freedom index 2 gives -3.5. A value
                                                    // that does not parse is left out.
                                                    if (items.Count() > b.FreedomIndex)
                                                    {
                                                        double val;
                                                        if (double.TryParse(items[b.FreedomIndex],
                                                               System.Globalization.NumberStyles.Float,
                                                               System.Globalization.CultureInfo.InvariantCulture,
                                                               out val))
                                                            reacFroces.Add(node.Nr, val);
                                                    }
                                                    // The same support in several load cases has one reaction.
                                                    break;
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }

                // For thermal combinations the values from z88TO3.txt are subtracted node by node
                // from the ones read before.
                if (analyseTypeOfLC[loadcombinationNr - 1] == EAnalysisType.Thermal)
                {
                    string filethmname = path + "z88TO3.txt";
                    if (!File.Exists(filethmname))
                    {
                        string error = string.Format("Unexpected Exception in GetReactionForcesZ88: {0} does not exist", filethmname);
                        System.Diagnostics.Trace.WriteLine(error, "Z88Calculation");
                        Cancel();
                        throw new System.Exception(error);
                    }
                    using (StreamReader sr = File.OpenText(filethmname))
                    {
                        // The outer read consumes the first line of z88TO3.txt without using it;
                        // the inner loop then reads every remaining line, and rows are matched as
                        // above.
                        while ((line = sr.ReadLine()) != null)
                        {
                            char[] ans = new char[] { ' ' };

                            while ((line = sr.ReadLine()) != null)
                            {
                                string[] items = line.Split(ans, StringSplitOptions.RemoveEmptyEntries);

                                if (items.Count() > 0)
                                {
                                    int nodenr;
                                    if (int.TryParse(items[0], out nodenr))
                                    {
                                        if (nodenr > 0 && nodenr <= this.Nodelist.Count)
                                        {
                                            Z88Node node = this.Nodelist[nodenr - 1];

                                            foreach (Z88BoundaryConditon b in this.Boundaryconditions)
                                            {
                                                if (b.NodeNr == node.Nr && b.Flag == 2 &&
                                                    freedomIndex == b.FreedomIndex)
                                                {
                                                    if (items.Count() > b.FreedomIndex)
                                                    {
                                                        double val = Double.Parse(items[b.FreedomIndex],
                                                               CultureInfo.InvariantCulture);
                                                        // The node must already have a value from
                                                        // z88TO6.txt; double.Parse here throws on a value
                                                        // that does not parse, which ends the call through
                                                        // the catch.
                                                        reacFroces[node.Nr] -= val;
                                                    }
                                                    break;
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }

                }
            }
            catch (System.Exception ex)
            {
                string error = string.Format("Unexpected Exception in GetReactionForcesZ88: {0}", ex.Message); 
                System.Diagnostics.Trace.WriteLine(error, "Z88Calculation");

                throw new System.Exception(error, ex.InnerException);
            }
        }

        #region PropertyChanged

        /// <summary>
        /// OnPropertyChanged event method
        /// </summary>
        protected virtual void OnPropertyChanged(PropertyChangedEventArgs e)
        {
            // Copy to a temporary variable to be thread-safe.
            PropertyChangedEventHandler p = this.PropertyChanged;
            // Nothing is raised when PropertyChanged has no subscribers.
            if (p != null)
            {
                p(this, e); //调用事件
            }
        }
        /// <summary>
        /// Remove repeated node points
        /// </summary>
        /// <param name="nodelist"></param>
        protected void RemoveRepeatedNodePoints(List<Z88Node> nodelist)
        {
            // Keeps the first of each group of equal nodes and removes later ones in place,
            // comparing every pair with PointEqualTo, so the input need not be sorted and the kept
            // nodes keep their order: [A, B, A', C] with A' equal to A becomes [A, B, C]. Lists
            // with fewer than two nodes are left unchanged.
            if (nodelist.Count < 2)
                return;
            for (int i = 0; i < nodelist.Count; i++)
            {
                int j = i + 1;
                while (j < nodelist.Count)
                {
                    // j advances only when nothing was removed, because RemoveAt moves the next
                    // node into position j.
                    if (nodelist[i].PointEqualTo(nodelist[j]))
                        nodelist.RemoveAt(j);
                    else
                        j++;
                }
            }
        }
        #endregion

    }
}
