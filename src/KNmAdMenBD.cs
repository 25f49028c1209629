namespace KNmAdMenBD {
    [System.Runtime.InteropServices.ComVisibleAttribute(true)]
    [System.Runtime.InteropServices.GuidAttribute("84FF16CC-7CCF-43BA-BB15-018D491B7298")]
    public interface IKNmAdMen {
        void Set_Appserver(string host, string port);

        int ProgramLogin(object p_data_in, out object p_data_out, out string p_txtError);

        int Generic(object pDataIN, out object pDataOUT);

        System.DateTime BuscarFechaServidor();

        void ActualizarSalidas(string pStCodProg);

        void BuscarPathProgramaArreglo(object pArrPrograma, string pStParams, string pStTipUsua, string pStCodUsua, out object pDataOUT);

        int GenerarRMT(object pDataIN);

        void AsignaEmpresa(object pDataIN);

        int EjecutarSQL(object pDataIN, out object pDataOUT, out string pStError);
    }

    [System.Runtime.InteropServices.ComVisibleAttribute(true)]
    [System.Runtime.InteropServices.ClassInterfaceAttribute(System.Runtime.InteropServices.ClassInterfaceType.AutoDual)]
    [System.Runtime.InteropServices.GuidAttribute("7C1C8D78-D4CB-4001-8C91-28C1D4152879")]
    [System.Runtime.InteropServices.ProgIdAttribute("KNmAdMenBD.KNmAdMen")]
    public class KNmAdMen : KNmAdMenBD.IKNmAdMen, Midas.IAppServer, System.IDisposable {
        
        private KNmAdMenBD.ServiceReference.IKNmAdMenWCF com;
        private object g_data_in;
        private object g_data_out;
        private string g_Txterror;
        private string g_host;
        private string g_port;
        
        private string Message = "El tiempo de inactividad ha sido superado, por favor ingrese nuevamente";
        
        public KNmAdMen() {
        }
        
        private void InicializaServer() {
            this.Set_Appserver(this.g_host, this.g_port);
            if ((this.ProgramLogin(this.g_data_in, out this.g_data_out, out this.g_Txterror) == 1)) {
                throw new System.Runtime.InteropServices.COMException(this.g_Txterror);
            }
        }
        
        public void Set_Appserver(string host, string port) {
            this.g_host = host;
            this.g_port = port;
            if ((this.com != null)) {
                ((System.ServiceModel.IClientChannel)(this.com)).Abort();
            }
            com = new KactusDiscovery.ServiceWrapper<KNmAdMenBD.ServiceReference.IKNmAdMenWCF>(host, port).Channel;
        }

        private void OnChannelFaulted(object sender, System.EventArgs e)
        {
        }

        public void Dispose()
        {
            if ((this.com != null))
            {
                if ((((System.ServiceModel.IClientChannel)(this.com)).State == System.ServiceModel.CommunicationState.Faulted))
                {
                    ((System.ServiceModel.IClientChannel)(this.com)).Abort();
                }
                else
                {
                    ((System.ServiceModel.IClientChannel)(this.com)).Close();
                }
            }
        }
        
        public object AS_ApplyUpdates(string ProviderName, object Delta, int MaxErrors, out int ErrorCount, ref object OwnerData) {
            object result;
            try {
                result = com.AS_ApplyUpdates(ProviderName, Delta, MaxErrors, out ErrorCount, ref OwnerData);

                if (result == null) {
                    return System.DBNull.Value;
                }
                return result;
            }
            catch (System.ServiceModel.FaultException Ex) {
                throw new System.Runtime.InteropServices.COMException(Ex.Message);
            }
            catch (System.ServiceModel.CommunicationException Ex) {
                this.InicializaServer();
                result = com.AS_ApplyUpdates(ProviderName, Delta, MaxErrors, out ErrorCount, ref OwnerData);
                if (result == null) {
                    return System.DBNull.Value;
                }
                return result;
            }
            catch (System.TimeoutException Ex) {
                this.InicializaServer();
                throw new System.Runtime.InteropServices.COMException(Ex.GetType().FullName + Message);
            }
            catch (System.Exception Ex){
                throw new System.Runtime.InteropServices.COMException(Ex.GetType().FullName + Ex.Message);
            }
        }

        public object AS_GetRecords(string ProviderName, int Count, out int RecsOut, int Options, string CommandText, ref object Params, ref object OwnerData) {
            if ((CommandText == null)) {
                CommandText = "";
            }
            if ((Params is System.DBNull)) {
                Params = "";
            }
            object[] p;
            if (((Params is object[]) 
                        && !(Params is System.DBNull))) {
                p = ((object[])(Params));
            }
            else {
                p = new object[1];
                p[0] = Params;
            }
            object result;
            try {
                result = com.AS_GetRecords(ProviderName, Count, out RecsOut, Options, CommandText, ref p, ref OwnerData);
                Params = "";
                return result;
            }
            catch (System.ServiceModel.FaultException Ex) {
                throw new System.Runtime.InteropServices.COMException(Ex.Message);
            }
            catch (System.ServiceModel.CommunicationException Ex) {
                this.InicializaServer();
                result = com.AS_GetRecords(ProviderName, Count, out RecsOut, Options, CommandText, ref p, ref OwnerData);
                Params = "";
                return result;
            }
            catch (System.TimeoutException Ex) {
                this.InicializaServer();
                result = com.AS_GetRecords(ProviderName, Count, out RecsOut, Options, CommandText, ref p, ref OwnerData);
                Params = "";
                return result;
            }
            catch (System.Exception Ex){
                throw new System.Runtime.InteropServices.COMException(Ex.GetType().FullName + Ex.Message);
            }
        }

        public object AS_DataRequest(string ProviderName, object Data) {
            object[] dataParam;
            if (!(Data is System.DBNull)) {
                dataParam = ((object[])(Data));
            }
            else {
                dataParam = new object[1];
                dataParam[0] = "";
            }
            try {
                return this.com.AS_DataRequest(ProviderName, dataParam);
            }
            catch (System.ServiceModel.FaultException Ex) {
                throw new System.Runtime.InteropServices.COMException(Ex.Message);
            }
            catch (System.ServiceModel.CommunicationException Ex) {
                this.InicializaServer();
                return this.com.AS_DataRequest(ProviderName, dataParam);
            }
            catch (System.TimeoutException Ex) {
                throw new System.Runtime.InteropServices.COMException(Ex.GetType().FullName + Message);
            }
            catch (System.Exception Ex){
                throw new System.Runtime.InteropServices.COMException(Ex.GetType().FullName + Ex.Message);
            }
        }
        
        public object AS_GetProviderNames() {
            
            try {
                return this.com.AS_GetProviderNames();
            }
            catch (System.ServiceModel.FaultException Ex) {
                throw new System.Runtime.InteropServices.COMException(Ex.Message);
            }
            catch (System.ServiceModel.CommunicationException Ex) {
                this.InicializaServer();
                return this.com.AS_GetProviderNames();
            }
            catch (System.TimeoutException Ex) {
                throw new System.Runtime.InteropServices.COMException(Ex.GetType().FullName + Message);
            }
            catch(System.Exception Ex) {
                throw new System.Runtime.InteropServices.COMException(Ex.GetType().FullName + Ex.Message);
            }
        }

        public object AS_GetParams(string ProviderName, ref object OwnerData) {
            try {
                return this.com.AS_GetParams(ProviderName, ref OwnerData);
            }
            catch (System.ServiceModel.FaultException Ex) {
                throw new System.Runtime.InteropServices.COMException(Ex.Message);
            }
            catch (System.ServiceModel.CommunicationException Ex) {
                this.InicializaServer();
                return this.com.AS_GetParams(ProviderName, ref OwnerData);
            }
            catch (System.TimeoutException Ex) {
                throw new System.Runtime.InteropServices.COMException(Ex.GetType().FullName + Message);
            }
            catch (System.Exception Ex){
                throw new System.Runtime.InteropServices.COMException(Ex.GetType().FullName + Ex.Message);
            }
        }

        public object AS_RowRequest(string ProviderName, object Row, int RequestType, ref object OwnerData) {
            try {
                return this.com.AS_RowRequest(ProviderName, Row, RequestType, ref OwnerData);
            }
            catch (System.ServiceModel.FaultException Ex) {
                throw new System.Runtime.InteropServices.COMException(Ex.Message);
            }
            catch (System.ServiceModel.CommunicationException Ex) {
                this.InicializaServer();
                return this.com.AS_RowRequest(ProviderName, Row, RequestType, ref OwnerData);
            }
            catch (System.TimeoutException Ex) {
                throw new System.Runtime.InteropServices.COMException(Ex.GetType().FullName + Message);
            }
            catch (System.Exception Ex) {
                throw new System.Runtime.InteropServices.COMException(Ex.GetType().FullName + Ex.Message);
            }
        }

        public void AS_Execute(string ProviderName, string CommandText, ref object Params, ref object OwnerData) {
            try {
                com.AS_Execute(ProviderName, CommandText, ref Params, ref OwnerData);
            }
            catch (System.ServiceModel.FaultException Ex) {
                throw new System.Runtime.InteropServices.COMException(Ex.Message);
            }
            catch (System.ServiceModel.CommunicationException Ex) {
                throw new System.Runtime.InteropServices.COMException(Ex.Message);
            }
            catch (System.TimeoutException Ex) {
                throw new System.Runtime.InteropServices.COMException(Ex.GetType().FullName + Message);
            }
            catch (System.Exception Ex) {
                throw new System.Runtime.InteropServices.COMException(Ex.GetType().FullName + Ex.Message);
            }
        }
        
        public int ProgramLogin(object p_data_in, out object p_data_out, out string p_txtError) {
            try {
                this.g_data_in = p_data_in;
                object[] pDataOUTParam;
                int result = com.ProgramLogin(((object[])(p_data_in)), out pDataOUTParam, out p_txtError);
                p_data_out = pDataOUTParam;
                return result;
            }catch (System.ServiceModel.FaultException Ex) {
                throw new System.Runtime.InteropServices.COMException(Ex.Message);
            }catch (System.ServiceModel.CommunicationException Ex) {
                p_data_out = 0;
                p_txtError = Ex.Message;
                return 1;
            }
            catch (System.TimeoutException Ex) {
                p_data_out = 0;
                p_txtError = Ex.Message;
                return 1;
            }
            catch (System.Exception Ex) {
                throw new System.Runtime.InteropServices.COMException(Ex.Message);
            }
        }
        
        public int Generic(object pDataIN, out object pDataOUT) {
            object[] dataParamIN;
            if ((pDataIN is System.DBNull)) {
                dataParamIN = new object[1];
                dataParamIN[0] = "";
            }
            else {
                dataParamIN = ((object[])(pDataIN));
            }
            try {
                object[] dataOUT;
                int result = com.Generic(dataParamIN, out dataOUT);
                pDataOUT = dataOUT;
                return result;
            }
            catch (System.ServiceModel.FaultException Ex) {
                throw new System.Runtime.InteropServices.COMException(Ex.Message);
            }
            catch (System.ServiceModel.CommunicationException Ex) {
                throw new System.Runtime.InteropServices.COMException(Ex.GetType().FullName + Message);
            }
            catch (System.TimeoutException Ex) {
                throw new System.Runtime.InteropServices.COMException(Ex.GetType().FullName + Message);
            }
            catch (System.Exception Ex) {
                throw new System.Runtime.InteropServices.COMException(Ex.GetType().FullName + Ex.Message);
            }
        }
        
        public System.DateTime BuscarFechaServidor() {
            try {
                return this.com.BuscarFechaServidor();
            }
            catch (System.ServiceModel.FaultException Ex) {
                throw new System.Runtime.InteropServices.COMException(Ex.Message);
            }
            catch (System.ServiceModel.CommunicationException Ex) {
                throw new System.Runtime.InteropServices.COMException(Ex.GetType().FullName + "  " + Message);
            }
            catch (System.TimeoutException Ex) {
                throw new System.Runtime.InteropServices.COMException(Ex.GetType().FullName + "  " + Message);
            }
            catch (System.Exception Ex) {
                throw new System.Runtime.InteropServices.COMException(Ex.GetType().FullName + "  " + Ex.Message);
            }
        }
        
        public void ActualizarSalidas(string pStCodProg) {
            try {
                this.com.ActualizarSalidas(pStCodProg);
            }
            catch (System.ServiceModel.FaultException Ex) {
                throw new System.Runtime.InteropServices.COMException(Ex.Message);
            }
            catch (System.ServiceModel.CommunicationException Ex) {
                throw new System.Runtime.InteropServices.COMException(Ex.GetType().FullName + "  " + Message);
            }
            catch (System.TimeoutException Ex) {
                throw new System.Runtime.InteropServices.COMException(Ex.GetType().FullName + "  " + Message);
            }
            catch (System.Exception Ex) {
                throw new System.Runtime.InteropServices.COMException(Ex.GetType().FullName + "  " + Ex.Message);
            }
        }
        
        public void BuscarPathProgramaArreglo(object pArrPrograma, string pStParams, string pStTipUsua, string pStCodUsua, out object pDataOUT) {
            try {
                object[] pDataOUTParam;
                com.BuscarPathProgramaArreglo(((object[])(pArrPrograma)), pStParams, pStTipUsua, pStCodUsua, out pDataOUTParam);
                pDataOUT = pDataOUTParam;
            }
            catch (System.ServiceModel.FaultException Ex) {
                throw new System.Runtime.InteropServices.COMException(Ex.Message);
            }
            catch (System.ServiceModel.CommunicationException Ex) {
                throw new System.Runtime.InteropServices.COMException(Ex.GetType().FullName + "  " + Message);
            }
            catch (System.TimeoutException Ex) {
                throw new System.Runtime.InteropServices.COMException(Ex.GetType().FullName + "  " + Message);
            }
            catch (System.Exception Ex) {
                throw new System.Runtime.InteropServices.COMException(Ex.GetType().FullName + "  " + Ex.Message);
            }
        }
        
        public int GenerarRMT(object pDataIN) {
            try {
                return com.GenerarRMT(((object[])(pDataIN)));
            }
            catch (System.ServiceModel.FaultException Ex) {
                throw new System.Runtime.InteropServices.COMException(Ex.Message);
            }
            catch (System.ServiceModel.CommunicationException Ex) {
                throw new System.Runtime.InteropServices.COMException(Ex.GetType().FullName + "  " + Message);
            }
            catch (System.TimeoutException Ex) {
                throw new System.Runtime.InteropServices.COMException(Ex.GetType().FullName + "  " + Message);
            }
            catch (System.Exception Ex) {
                throw new System.Runtime.InteropServices.COMException(Ex.GetType().FullName + "  " + Ex.Message);
            }
        }
        
        public void AsignaEmpresa(object pDataIN) {
            try {
                com.AsignaEmpresa(((object[])(pDataIN)));
            }
            catch (System.ServiceModel.FaultException Ex) {
                throw new System.Runtime.InteropServices.COMException(Ex.Message);
            }
            catch (System.ServiceModel.CommunicationException Ex) {
                throw new System.Runtime.InteropServices.COMException(Ex.GetType().FullName + "  " + Message);
            }
            catch (System.TimeoutException Ex) {
                throw new System.Runtime.InteropServices.COMException(Ex.GetType().FullName + "  " + Message);
            }
            catch (System.Exception Ex) {
                throw new System.Runtime.InteropServices.COMException(Ex.GetType().FullName + "  " + Ex.Message);
            }
        }
        
        public int EjecutarSQL(object pDataIN, out object pDataOUT, out string pStError) {
            try {
                object[] pDataOUTParam;
                int result = com.EjecutarSQL(((object[])(pDataIN)), out pDataOUTParam, out pStError);
                pDataOUT = pDataOUTParam;
                return result;
            }
            catch (System.ServiceModel.FaultException Ex) {
                throw new System.Runtime.InteropServices.COMException(Ex.Message);
            }
            catch (System.ServiceModel.CommunicationException Ex) {
                this.InicializaServer();
                object[] pDataOUTParam;
                int result = com.EjecutarSQL(((object[])(pDataIN)), out pDataOUTParam, out pStError);
                pDataOUT = pDataOUTParam;
                return result;
            }
            catch (System.TimeoutException Ex) {
                this.InicializaServer();
                throw new System.Runtime.InteropServices.COMException(Ex.GetType().FullName + "  " + Message);
            }
            catch (System.Exception Ex) {
                throw new System.Runtime.InteropServices.COMException(Ex.GetType().FullName + "  " + Ex.Message);
            }
        }
    }
}

namespace KNmAdMenBD.ServiceReference {
    using System;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(Namespace="http://kactus", ConfigurationName="ServiceReference.IKNmAdMenWCF", SessionMode=System.ServiceModel.SessionMode.Required)]
    public interface IKNmAdMenWCF {
        
        [System.ServiceModel.OperationContractAttribute(Action="http://kactus/IKNmAdMenWCF/AS_ApplyUpdates", ReplyAction="http://kactus/IKNmAdMenWCF/AS_ApplyUpdatesResponse")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(object[]))]
        object AS_ApplyUpdates(string ProviderName, object Delta, int MaxErrors, out int ErrorCount, ref object OwnerData);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://kactus/IKNmAdMenWCF/AS_GetRecords", ReplyAction="http://kactus/IKNmAdMenWCF/AS_GetRecordsResponse")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(object[]))]
        object AS_GetRecords(string ProviderName, int Count, out int RecsOut, int Options, string CommandText, ref object[] Params, ref object OwnerData);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://kactus/IKNmAdMenWCF/AS_DataRequest", ReplyAction="http://kactus/IKNmAdMenWCF/AS_DataRequestResponse")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(object[]))]
        object AS_DataRequest(string ProviderName, object[] Data);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://kactus/IKNmAdMenWCF/AS_GetProviderNames", ReplyAction="http://kactus/IKNmAdMenWCF/AS_GetProviderNamesResponse")]
        object AS_GetProviderNames();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://kactus/IKNmAdMenWCF/AS_GetParams", ReplyAction="http://kactus/IKNmAdMenWCF/AS_GetParamsResponse")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(object[]))]
        object AS_GetParams(string ProviderName, ref object OwnerData);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://kactus/IKNmAdMenWCF/AS_RowRequest", ReplyAction="http://kactus/IKNmAdMenWCF/AS_RowRequestResponse")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(object[]))]
        object AS_RowRequest(string ProviderName, object Row, int RequestType, ref object OwnerData);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://kactus/IKNmAdMenWCF/AS_Execute", ReplyAction="http://kactus/IKNmAdMenWCF/AS_ExecuteResponse")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(object[]))]
        void AS_Execute(string ProviderName, string CommandText, ref object Params, ref object OwnerData);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://kactus/IKNmAdMenWCF/ProgramLogin", ReplyAction="http://kactus/IKNmAdMenWCF/ProgramLoginResponse")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(object[]))]
        int ProgramLogin(object[] pDataIN, out object[] pDataOUT, out string pStError);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://kactus/IKNmAdMenWCF/Generic", ReplyAction="http://kactus/IKNmAdMenWCF/GenericResponse")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(object[]))]
        int Generic(object[] pDataIN, out object[] pDataOUT);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://kactus/IKNmAdMenWCF/BuscarFechaServidor", ReplyAction="http://kactus/IKNmAdMenWCF/BuscarFechaServidorResponse")]
        System.DateTime BuscarFechaServidor();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://kactus/IKNmAdMenWCF/ActualizarSalidas", ReplyAction="http://kactus/IKNmAdMenWCF/ActualizarSalidasResponse")]
        void ActualizarSalidas(string pStCodProg);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://kactus/IKNmAdMenWCF/BuscarPathProgramaArreglo", ReplyAction="http://kactus/IKNmAdMenWCF/BuscarPathProgramaArregloResponse")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(object[]))]
        void BuscarPathProgramaArreglo(object[] pArrPrograma, string pStParams, string pStTipUsua, string pStCodUsua, out object[] pDataOUT);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://kactus/IKNmAdMenWCF/GenerarRMT", ReplyAction="http://kactus/IKNmAdMenWCF/GenerarRMTResponse")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(object[]))]
        int GenerarRMT(object[] pDataIN);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://kactus/IKNmAdMenWCF/AsignaEmpresa", ReplyAction="http://kactus/IKNmAdMenWCF/AsignaEmpresaResponse")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(object[]))]
        void AsignaEmpresa(object[] pDataIN);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://kactus/IKNmAdMenWCF/EjecutarSQL", ReplyAction="http://kactus/IKNmAdMenWCF/EjecutarSQLResponse")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(object[]))]
        int EjecutarSQL(object[] pDataIN, out object[] pDataOUT, out string pStError);
    }
}
