/*
 * Serves localized screen definitions over HTTP. Each GET action takes a language id and asks the
 * shared VistaBusquedaUserBd instance for two lists that belong to one view: a list of mElemento
 * and a list of mTexto. It packs them into a new mVista, which ASP.NET Core serializes as the
 * response. Every action except Get_VTA_Confirmacion_Perfil does only these two data-layer calls.
 * That one also posts the user name to a configured external service, deserializes the reply into
 * infoClient and appends five profile elements to the database list. Any failure inside an action
 * is rethrown as a plain Exception that carries only the original message.
 */
using Microsoft.AspNetCore.Mvc;
using Newtonsoft.Json;
using OxygenApi.ApiDb;
using OxygenApi.Models;
using OxygenApi.Utiles;
using RestSharp;
using System;
using System.Collections.Generic;

namespace OxygenApi.Controllers
{
    /// <summary>
    /// The [action] token is replaced by the method name, so each action is reached at api/Vista/
    /// followed by its method name, and renaming a method changes its URL for every client. Under
    /// [ApiController] the int parameter is bound from the query string, e.g. GET
    /// api/Vista/Get_VTA_Perfil?lenguaje=2. A value that cannot be parsed as an int makes the
    /// framework answer 400 before the action body runs.
    /// </summary>
    [Route("api/[controller]/[action]")]
    [ApiController]
    public class VistaController : ControllerBase
    {
        #region Vista Busqueda
        /// <summary>
        /// Reached as api/Vista/Get_VTA_Comunidad_Perfil?lenguaje=n. The data-layer pair is
        /// Get_Vista_Comunidad_Perfil for elements and Get_TXT_Comunidad_Perfil for texts. It is
        /// the only action whose element method uses the Get_Vista_ prefix rather than Get_VTA_.
        /// </summary>
        [HttpGet]
        public mVista Get_VTA_Comunidad_Perfil(int lenguaje)
        {
            try
            {
                mVista vta = new mVista();
                List<mElemento> lstel = new List<mElemento>();
                List<mTexto> txtl = new List<mTexto>();
                // Both lists are read for the same lenguaje value, which is passed through
                // unchanged. The two reads are separate calls, so the elements can come back while
                // the texts call throws, and the whole request then fails.
                lstel = objbd.Get_Vista_Comunidad_Perfil(lenguaje);
                txtl = objbd.Get_TXT_Comunidad_Perfil(lenguaje);
                // mVista only holds the lists as objbd returned them. No filtering, sorting or
                // null check happens here, so an empty list reaches the client as an empty array
                // and a null list as null.
                vta.Elementos = lstel;
                vta.Textos = txtl;

                return vta;
            }
            catch (Exception ex)
            {
                // The new Exception keeps only ex.Message. The original exception type, its inner
                // exception and its stack trace are not part of what propagates, and the ASP.NET
                // Core pipeline handles it as an unhandled exception. Every action in this
                // controller ends with the same catch.
                throw new Exception(ex.Message);

            }
        }


        /// <summary>
        /// Same shape as the action above. Elements come from Get_VTA_Error_en_Pago and texts from
        /// Get_TXT_Error_en_Pago, and both calls receive the caller's lenguaje unchanged.
        /// </summary>
        [HttpGet]
        public mVista Get_VTA_Error_en_Pago(int lenguaje)
        {
            try
            {
                mVista vta = new mVista();
                List<mElemento> lstel = new List<mElemento>();
                List<mTexto> txtl = new List<mTexto>();
                lstel = objbd.Get_VTA_Error_en_Pago(lenguaje);
                txtl = objbd.Get_TXT_Error_en_Pago(lenguaje);
                vta.Elementos = lstel;
                vta.Textos = txtl;

                return vta;
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);

            }
        }

        /// <summary>
        /// Returns the Procesando_Pago view, built from the Get_VTA_Procesando_Pago and
        /// Get_TXT_Procesando_Pago results for the requested language.
        /// </summary>
        [HttpGet]
        public mVista Get_VTA_Procesando_Pago(int lenguaje)
        {
            try
            {
                mVista vta = new mVista();
                List<mElemento> lstel = new List<mElemento>();
                List<mTexto> txtl = new List<mTexto>();
                lstel = objbd.Get_VTA_Procesando_Pago(lenguaje);
                txtl = objbd.Get_TXT_Procesando_Pago(lenguaje);
                vta.Elementos = lstel;
                vta.Textos = txtl;

                return vta;
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);

            }
        }


        /// <summary>
        /// The Cuba and Mundo variants below are two separate views with their own data-layer
        /// pairs. Nothing here chooses between them, so the client decides which URL to call.
        /// </summary>
        [HttpGet]
        public mVista Get_VTA_Subscripcion_Pago_Cuba(int lenguaje)
        {
            try
            {
                mVista vta = new mVista();
                List<mElemento> lstel = new List<mElemento>();
                List<mTexto> txtl = new List<mTexto>();
                lstel = objbd.Get_VTA_Subscripcion_Pago_Cuba(lenguaje);
                txtl = objbd.Get_TXT_Subscripcion_Pago_Cuba(lenguaje);
                vta.Elementos = lstel;
                vta.Textos = txtl;

                return vta;
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);

            }
        }

        /// <summary>
        /// Counterpart of the Cuba action, reading Get_VTA_Subscripcion_Pago_Mundo and
        /// Get_TXT_Subscripcion_Pago_Mundo with the same lenguaje.
        /// </summary>
        [HttpGet]
        public mVista Get_VTA_Subscripcion_Pago_Mundo(int lenguaje)
        {
            try
            {
                mVista vta = new mVista();
                List<mElemento> lstel = new List<mElemento>();
                List<mTexto> txtl = new List<mTexto>();
                lstel = objbd.Get_VTA_Subscripcion_Pago_Mundo(lenguaje);
                txtl = objbd.Get_TXT_Subscripcion_Pago_Mundo(lenguaje);
                vta.Elementos = lstel;
                vta.Textos = txtl;

                return vta;
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);

            }
        }

        /// <summary>
        /// The element lookup is spelled Get_VTA_SubsCripcion, with a capital C, while the text
        /// lookup is Get_TXT_Subscripcion. Search the data layer by those exact names when changing
        /// this view.
        /// </summary>
        [HttpGet]
        public mVista Get_VTA_Subscripcion(int lenguaje)
        {
            try
            {
                mVista vta = new mVista();
                List<mElemento> lstel = new List<mElemento>();
                List<mTexto> txtl = new List<mTexto>();
                lstel = objbd.Get_VTA_SubsCripcion(lenguaje);
                txtl = objbd.Get_TXT_Subscripcion(lenguaje);
                vta.Elementos = lstel;
                vta.Textos = txtl;

                return vta;
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);

            }
        }

        /// <summary>
        /// Builds the Lista_Videos view from its element and text lookups. It is a different view
        /// from Get_VTA_Videos below, with separate data-layer methods.
        /// </summary>
        [HttpGet]
        public mVista Get_VTA_Lista_Videos(int lenguaje)
        {
            try
            {
                mVista vta = new mVista();
                List<mElemento> lstel = new List<mElemento>();
                List<mTexto> txtl = new List<mTexto>();
                lstel = objbd.Get_VTA_Lista_Videos(lenguaje);
                txtl = objbd.Get_TXT_Lista_Videos(lenguaje);
                vta.Elementos = lstel;
                vta.Textos = txtl;

                return vta;
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);

            }
        }

        /// <summary>
        /// Serves the Videos view. Elements come from Get_VTA_Videos and texts from Get_TXT_Videos,
        /// both called with the caller's lenguaje.
        /// </summary>
        [HttpGet]
        public mVista Get_VTA_Videos(int lenguaje)
        {
            try
            {
                mVista vta = new mVista();
                List<mElemento> lstel = new List<mElemento>();
                List<mTexto> txtl = new List<mTexto>();
                lstel = objbd.Get_VTA_Videos(lenguaje);
                txtl = objbd.Get_TXT_Videos(lenguaje);
                vta.Elementos = lstel;
                vta.Textos = txtl;

                return vta;
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);

            }
        }

        /// <summary>
        /// Fetches the texts before the elements, the reverse of most actions. The response shape
        /// is the same, since each list goes to its own property of mVista.
        /// </summary>
        [HttpGet]
        public mVista Get_VTA_Analisis_Culminado(int lenguaje)
        {
            try
            {
                mVista vta = new mVista();
                List<mTexto> lstTxt = new List<mTexto>();
                List<mElemento> lstEle = new List<mElemento>();
                lstTxt = objbd.Get_TXT_Analisis_Culminado(lenguaje);
                lstEle = objbd.Get_VTA_Analisis_Culminado(lenguaje);
                vta.Textos = lstTxt;
                vta.Elementos = lstEle;
                return vta;
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
        }

        /// <summary>
        /// Texts first, then elements, as in the action above. The result holds the
        /// Opciones_de_Subscripcion elements and texts for the requested language.
        /// </summary>
        [HttpGet]
        public mVista Get_VTA_Opciones_de_Subscripcion(int lenguaje)
        {

            try
            {
                mVista vta = new mVista();
                List<mTexto> lstTxt = new List<mTexto>();
                List<mElemento> lstEle = new List<mElemento>();
                lstTxt = objbd.Get_TXT_Opciones_de_Subscripcion(lenguaje);
                lstEle = objbd.Get_VTA_Opciones_de_Subscripcion(lenguaje);
                vta.Textos = lstTxt;
                vta.Elementos = lstEle;
                return vta;
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }


        }

        /// <summary>
        /// Reads Get_TXT_Industria_Profesion and Get_VTA_Industria_Profesion in that order and
        /// returns them together. Get_VTA_Configurar_Industria further down is a separate view.
        /// </summary>
        [HttpGet]
        public mVista Get_VTA_Industria_Profesion(int lenguaje)
        {
            try
            {
                mVista vta = new mVista();
                List<mTexto> lstTxt = new List<mTexto>();
                List<mElemento> lstEle = new List<mElemento>();
                lstTxt = objbd.Get_TXT_Industria_Profesion(lenguaje);
                lstEle = objbd.Get_VTA_Industria_Profesion(lenguaje);
                vta.Textos = lstTxt;
                vta.Elementos = lstEle;
                return vta;
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }

        }

        /// <summary>
        /// Serves the Perfil view from its two lookups only. The profile figures from the external
        /// service are added in Get_VTA_Confirmacion_Perfil, not here.
        /// </summary>
        [HttpGet]
        public mVista Get_VTA_Perfil(int lenguaje)
        {

            try
            {
                mVista vta = new mVista();
                List<mElemento> lstel = new List<mElemento>();
                List<mTexto> txtl = new List<mTexto>();
                lstel = objbd.Get_VTA_Perfil(lenguaje);
                txtl = objbd.Get_TXT_Perfil(lenguaje);
                vta.Elementos = lstel;
                vta.Textos = txtl;

                return vta;
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }


        }

        /// <summary>
        /// Returns the static elements and texts of the Login_Usuario_Instagram view. No call to
        /// any external service is made here.
        /// </summary>
        [HttpGet]
        public mVista Get_VTA_Login_Usuario_Instagram(int lenguaje)
        {
            try
            {
                mVista vta = new mVista();
                List<mElemento> lstel = new List<mElemento>();
                List<mTexto> txtl = new List<mTexto>();
                lstel = objbd.Get_VTA_Login_Usuario_Instagram(lenguaje);
                txtl = objbd.Get_TXT_Login_Usuario_Instagram(lenguaje);
                vta.Elementos = lstel;
                vta.Textos = txtl;

                return vta;
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
        }




        /// <summary>
        /// Serves the Oxygen view by pairing Get_VTA_Oxygen with Get_TXT_Oxygen for the given
        /// language.
        /// </summary>
        [HttpGet]
        public mVista Get_VTA_Oxygen(int lenguaje)
        {
            try
            {


                mVista vta = new mVista();
                List<mElemento> lstel = new List<mElemento>();
                List<mTexto> txtl = new List<mTexto>();
                lstel = objbd.Get_VTA_Oxygen(lenguaje);
                txtl = objbd.Get_TXT_Oxygen(lenguaje);
                vta.Elementos = lstel;
                vta.Textos = txtl;

                return vta;
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
        }

        /// <summary>
        /// Builds the Confirmar_Cuenta view from its two data-layer lists.
        /// </summary>
        [HttpGet]
        public mVista Get_VTA_Confirmar_Cuenta(int lenguaje)
        {
            try
            {
                mVista vta = new mVista();
                List<mElemento> lstel = new List<mElemento>();
                List<mTexto> txtl = new List<mTexto>();
                lstel = objbd.Get_VTA_Confirmar_Cuenta(lenguaje);
                txtl = objbd.Get_TXT_Confirmar_Cuenta(lenguaje);
                vta.Elementos = lstel;
                vta.Textos = txtl;

                return vta;
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
        }

        /// <summary>
        /// The route keeps the full word Instagram while the data layer uses the shortened names
        /// Get_VTA_Codigo_Verificacion_Inst and Get_TXT_Codigo_Verificacion_Inst.
        /// </summary>
        [HttpGet]
        public mVista Get_VTA_Codigo_Verificacion_Instagram(int lenguaje)
        {
            try
            {
                mVista vta = new mVista();
                List<mElemento> lstel = new List<mElemento>();
                List<mTexto> txtl = new List<mTexto>();
                lstel = objbd.Get_VTA_Codigo_Verificacion_Inst(lenguaje);
                txtl = objbd.Get_TXT_Codigo_Verificacion_Inst(lenguaje);
                vta.Elementos = lstel;
                vta.Textos = txtl;

                return vta;
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
        }

        /// <summary>
        /// The route says Movil while the data-layer methods end in _Cell. A change to this view's
        /// content is made in Get_VTA_Codigo_Verificacion_Cell and
        /// Get_TXT_Codigo_Verificacion_Cell.
        /// </summary>
        [HttpGet]
        public mVista Get_VTA_Codigo_Verificacion_Movil(int lenguaje)
        {
            try
            {
                mVista vta = new mVista();
                List<mElemento> lstel = new List<mElemento>();
                List<mTexto> txtl = new List<mTexto>();
                lstel = objbd.Get_VTA_Codigo_Verificacion_Cell(lenguaje);
                txtl = objbd.Get_TXT_Codigo_Verificacion_Cell(lenguaje);
                vta.Elementos = lstel;
                vta.Textos = txtl;

                return vta;
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
        }

        /// <summary>
        /// Returns the Conectar_Instagram_Password elements and texts. Only the language id arrives
        /// here, and no credentials are read or sent.
        /// </summary>
        [HttpGet]
        public mVista Get_VTA_Conectar_Instagram_Password(int lenguaje)
        {
            try
            {
                mVista vta = new mVista();
                List<mElemento> lstel = new List<mElemento>();
                List<mTexto> txtl = new List<mTexto>();
                lstel = objbd.Get_VTA_Conectar_Instagram_Password(lenguaje);
                txtl = objbd.Get_TXT_Conectar_Instagram_Password(lenguaje);
                vta.Elementos = lstel;
                vta.Textos = txtl;

                return vta;
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
        }

        /// <summary>
        /// Serves the Verificar_Session view as data only. No session is inspected by this action.
        /// </summary>
        [HttpGet]
        public mVista Get_VTA_Verificar_Session(int lenguaje)
        {
            try
            {
                mVista vta = new mVista();
                List<mElemento> lstel = new List<mElemento>();
                List<mTexto> txtl = new List<mTexto>();
                lstel = objbd.Get_VTA_Verificar_Session(lenguaje);
                txtl = objbd.Get_TXT_Verificar_Session(lenguaje);
                vta.Elementos = lstel;
                vta.Textos = txtl;

                return vta;
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
        }

        /// <summary>
        /// Pairs Get_VTA_Purificacion with Get_TXT_Purificacion for the requested language.
        /// </summary>
        [HttpGet]
        public mVista Get_VTA_Purificacion(int lenguaje)
        {
            try
            {
                mVista vta = new mVista();
                List<mElemento> lstel = new List<mElemento>();
                List<mTexto> txtl = new List<mTexto>();
                lstel = objbd.Get_VTA_Purificacion(lenguaje);
                txtl = objbd.Get_TXT_Purificacion(lenguaje);
                vta.Elementos = lstel;
                vta.Textos = txtl;

                return vta;
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
        }

        /// <summary>
        /// The route and both data-layer methods share the spelling Expancion, so all three names
        /// must change together if the spelling is ever changed.
        /// </summary>
        [HttpGet]
        public mVista Get_VTA_Expancion(int lenguaje)
        {
            try
            {
                mVista vta = new mVista();
                List<mElemento> lstel = new List<mElemento>();
                List<mTexto> txtl = new List<mTexto>();
                lstel = objbd.Get_VTA_Expancion(lenguaje);
                txtl = objbd.Get_TXT_Expancion(lenguaje);
                vta.Elementos = lstel;
                vta.Textos = txtl;

                return vta;
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
        }

        /// <summary>
        /// Builds the Potenciador view from its element and text lookups.
        /// </summary>
        [HttpGet]
        public mVista Get_VTA_Potenciador(int lenguaje)
        {
            try
            {
                mVista vta = new mVista();
                List<mElemento> lstel = new List<mElemento>();
                List<mTexto> txtl = new List<mTexto>();
                lstel = objbd.Get_VTA_Potenciador(lenguaje);
                txtl = objbd.Get_TXT_Potenciador(lenguaje);
                vta.Elementos = lstel;
                vta.Textos = txtl;

                return vta;
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
        }

        /// <summary>
        /// Serves the Inicio view, with its two lists read separately for the same lenguaje.
        /// </summary>
        [HttpGet]
        public mVista Get_VTA_Inicio(int lenguaje)
        {
            try
            {
                mVista vta = new mVista();
                List<mElemento> lstel = new List<mElemento>();
                List<mTexto> txtl = new List<mTexto>();
                lstel = objbd.Get_VTA_Inicio(lenguaje);
                txtl = objbd.Get_TXT_Inicio(lenguaje);
                vta.Elementos = lstel;
                vta.Textos = txtl;

                return vta;
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
        }

        /// <summary>
        /// Returns the Empecemos elements and texts for the given language.
        /// </summary>
        [HttpGet]
        public mVista Get_VTA_Empecemos(int lenguaje)
        {
            try
            {
                mVista vta = new mVista();
                List<mElemento> lstel = new List<mElemento>();
                List<mTexto> txtl = new List<mTexto>();
                lstel = objbd.Get_VTA_Empecemos(lenguaje);
                txtl = objbd.Get_TXT_Empecemos(lenguaje);
                vta.Elementos = lstel;
                vta.Textos = txtl;

                return vta;
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
        }

        /// <summary>
        /// Builds the Ingresar_Informacion view from its two lookups. Nothing the user entered is
        /// read or stored here.
        /// </summary>
        [HttpGet]
        public mVista Get_VTA_Ingresar_Informacion(int lenguaje)
        {
            try
            {
                mVista vta = new mVista();
                List<mElemento> lstel = new List<mElemento>();
                List<mTexto> txtl = new List<mTexto>();
                lstel = objbd.Get_VTA_Ingresar_Informacion(lenguaje);
                txtl = objbd.Get_TXT_Ingresar_Informacion(lenguaje);
                vta.Elementos = lstel;
                vta.Textos = txtl;
                return vta;
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
        }

        /// <summary>
        /// The route ends in lowercase _ok while the data layer uses Get_VTA_Metodo_Pago_OK and
        /// Get_TXT_Metodo_Pago_OK. ASP.NET Core matches action names case-insensitively, so either
        /// casing in the URL reaches this action.
        /// </summary>
        [HttpGet]
        public mVista Get_VTA_Metodo_Pago_ok(int lenguaje)
        {
            try
            {
                mVista vta = new mVista();
                List<mElemento> lstel = new List<mElemento>();
                List<mTexto> txtl = new List<mTexto>();
                lstel = objbd.Get_VTA_Metodo_Pago_OK(lenguaje);
                txtl = objbd.Get_TXT_Metodo_Pago_OK(lenguaje);
                vta.Elementos = lstel;
                vta.Textos = txtl;

                return vta;
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
        }

        /// <summary>
        /// Serves the Cambio_Metodo_Pago view; no payment data is touched.
        /// </summary>
        [HttpGet]
        public mVista Get_VTA_Cambio_Metodo_Pago(int lenguaje)
        {
            try
            {

                mVista vta = new mVista();
                List<mElemento> lstel = new List<mElemento>();
                List<mTexto> txtl = new List<mTexto>();
                lstel = objbd.Get_VTA_Cambio_Metodo_Pago(lenguaje);
                txtl = objbd.Get_TXT_Cambio_Metodo_Pago(lenguaje);
                vta.Elementos = lstel;
                vta.Textos = txtl;

                return vta;
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
        }

        /// <summary>
        /// Returns the Cambiar_Mi_Instagram elements and texts from the data layer.
        /// </summary>
        [HttpGet]
        public mVista Get_VTA_Cambiar_Mi_Instagram(int lenguaje)
        {
            try
            {
                mVista vta = new mVista();
                List<mElemento> lstel = new List<mElemento>();
                List<mTexto> txtl = new List<mTexto>();
                lstel = objbd.Get_VTA_Cambiar_Mi_Instagram(lenguaje);
                txtl = objbd.Get_TXT_Cambiar_Mi_Instagram(lenguaje);
                vta.Elementos = lstel;
                vta.Textos = txtl;

                return vta;
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
        }

        /// <summary>
        /// Builds the Datos_Contacto view. It is separate from Get_VTA_Datos_Cliente further down,
        /// which reads its own data-layer pair.
        /// </summary>
        [HttpGet]
        public mVista Get_VTA_Datos_Contacto(int lenguaje)
        {
            try
            {
                mVista vta = new mVista();
                List<mElemento> lstel = new List<mElemento>();
                List<mTexto> txtl = new List<mTexto>();
                lstel = objbd.Get_VTA_Datos_Contacto(lenguaje);
                txtl = objbd.Get_TXT_Datos_Contacto(lenguaje);
                vta.Elementos = lstel;
                vta.Textos = txtl;

                return vta;
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
        }

        /// <summary>
        /// Pairs Get_VTA_Configurar_Funcionalidades with Get_TXT_Configurar_Funcionalidades for the
        /// requested language.
        /// </summary>
        [HttpGet]
        public mVista Get_VTA_Configurar_Funcionalidades(int lenguaje)
        {
            try
            {
                mVista vta = new mVista();
                List<mElemento> lstel = new List<mElemento>();
                List<mTexto> txtl = new List<mTexto>();
                lstel = objbd.Get_VTA_Configurar_Funcionalidades(lenguaje);
                txtl = objbd.Get_TXT_Configurar_Funcionalidades(lenguaje);
                vta.Elementos = lstel;
                vta.Textos = txtl;

                return vta;
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
        }

        /// <summary>
        /// Serves the Configurar_Industria view from its two data-layer lists.
        /// </summary>
        [HttpGet]
        public mVista Get_VTA_Configurar_Industria(int lenguaje)
        {
            try
            {
                mVista vta = new mVista();
                List<mElemento> lstel = new List<mElemento>();
                List<mTexto> txtl = new List<mTexto>();
                lstel = objbd.Get_VTA_Configurar_Industria(lenguaje);
                txtl = objbd.Get_TXT_Configurar_Industria(lenguaje);
                vta.Elementos = lstel;
                vta.Textos = txtl;

                return vta;
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
        }

        /// <summary>
        /// Returns only the view for Desactivar_Subscripcion; nothing is deactivated by this call.
        /// Its follow-up view is served by the _Ok action below.
        /// </summary>
        [HttpGet]
        public mVista Get_VTA_Desactivar_Subscripcion(int lenguaje)
        {
            try
            {
                mVista vta = new mVista();
                List<mElemento> lstel = new List<mElemento>();
                List<mTexto> txtl = new List<mTexto>();
                lstel = objbd.Get_VTA_Desactivar_Subscripcion(lenguaje);
                txtl = objbd.Get_TXT_Desactivar_Subscripcion(lenguaje);
                vta.Elementos = lstel;
                vta.Textos = txtl;

                return vta;
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
        }

        /// <summary>
        /// Follow-up to the action above, read through its own Get_VTA_ and Get_TXT_
        /// Desactivar_Subscripcion_Ok methods.
        /// </summary>
        [HttpGet]
        public mVista Get_VTA_Desactivar_Subscripcion_Ok(int lenguaje)
        {
            try
            {
                mVista vta = new mVista();
                List<mElemento> lstel = new List<mElemento>();
                List<mTexto> txtl = new List<mTexto>();
                lstel = objbd.Get_VTA_Desactivar_Subscripcion_Ok(lenguaje);
                txtl = objbd.Get_TXT_Desactivar_Subscripcion_Ok(lenguaje);
                vta.Elementos = lstel;
                vta.Textos = txtl;

                return vta;
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
        }

        /// <summary>
        /// Serves the Deshabilitar_Pago view as data only.
        /// </summary>
        [HttpGet]
        public mVista Get_VTA_Deshabilitar_Pago(int lenguaje)
        {
            try
            {
                mVista vta = new mVista();
                List<mElemento> lstel = new List<mElemento>();
                List<mTexto> txtl = new List<mTexto>();
                lstel = objbd.Get_VTA_Deshabilitar_Pago(lenguaje);
                txtl = objbd.Get_TXT_Deshabilitar_Pago(lenguaje);
                vta.Elementos = lstel;
                vta.Textos = txtl;

                return vta;
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
        }

        /// <summary>
        /// Returns the static elements and texts of Historial_Pago. No payment records are loaded
        /// here.
        /// </summary>
        [HttpGet]
        public mVista Get_VTA_Historial_Pago(int lenguaje)
        {
            try
            {
                mVista vta = new mVista();
                List<mElemento> lstel = new List<mElemento>();
                List<mTexto> txtl = new List<mTexto>();
                lstel = objbd.Get_VTA_Historial_Pago(lenguaje);
                txtl = objbd.Get_TXT_Historial_Pago(lenguaje);
                vta.Elementos = lstel;
                vta.Textos = txtl;

                return vta;
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
        }

        

        /// <summary>
        /// Builds the Subscripcion_Activa view. Nothing here checks any subscription state, so the
        /// client decides when to request it.
        /// </summary>
        [HttpGet]
        public mVista Get_VTA_Subscripcion_Activa(int lenguaje)
        {
            try
            {
                mVista vta = new mVista();
                List<mElemento> lstel = new List<mElemento>();
                List<mTexto> txtl = new List<mTexto>();
                lstel = objbd.Get_VTA_Subscripcion_Activa(lenguaje);
                txtl = objbd.Get_TXT_Subscripcion_Activa(lenguaje);
                vta.Elementos = lstel;
                vta.Textos = txtl;

                return vta;
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
        }


        /// <summary>
        /// Serves the Configuracion view from Get_VTA_Configuracion and Get_TXT_Configuracion.
        /// </summary>
        [HttpGet]
        public mVista Get_VTA_Configuracion(int lenguaje)
        {
            try
            {
                mVista vta = new mVista();
                List<mElemento> lstel = new List<mElemento>();
                List<mTexto> txtl = new List<mTexto>();
                lstel = objbd.Get_VTA_Configuracion(lenguaje);
                txtl = objbd.Get_TXT_Configuracion(lenguaje);
                vta.Elementos = lstel;
                vta.Textos = txtl;

                return vta;
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
        }

        /// <summary>
        /// Returns the Subscripcion_Caducada elements and texts for the given language.
        /// </summary>
        [HttpGet]
        public mVista Get_VTA_Subscripcion_Caducada(int lenguaje)
        {
            try
            {
                mVista vta = new mVista();
                List<mElemento> lstel = new List<mElemento>();
                List<mTexto> txtl = new List<mTexto>();
                lstel = objbd.Get_VTA_Subscripcion_Caducada(lenguaje);
                txtl = objbd.Get_TXT_Subscripcion_Caducada(lenguaje);
                vta.Elementos = lstel;
                vta.Textos = txtl;

                return vta;
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
        }

        #endregion
        #region Vista Configuracion

        /// <summary>
        /// Serves the Subscripcion_Pagada view from its two data-layer lists.
        /// </summary>
        [HttpGet]
        public mVista Get_VTA_Subscripcion_Pagada(int lenguaje)
        {
            try
            {
                mVista vta = new mVista();
                List<mElemento> lstel = new List<mElemento>();
                List<mTexto> txtl = new List<mTexto>();
                lstel = objbd.Get_VTA_Subscripcion_Pagada(lenguaje);
                txtl = objbd.Get_TXT_Subscripcion_Pagada(lenguaje);
                vta.Elementos = lstel;
                vta.Textos = txtl;
                return vta;

            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }

        }

        /// <summary>
        /// Builds the Cuenta_Instagram_Inactiva view. No account status is looked up.
        /// </summary>
        [HttpGet]
        public mVista Get_VTA_Cuenta_Instagram_Inactiva(int lenguaje)
        {
            try
            {
                mVista vta = new mVista();
                List<mElemento> lstel = new List<mElemento>();
                List<mTexto> txtl = new List<mTexto>();
                lstel = objbd.Get_VTA_Cuenta_Instagram_Inactiva(lenguaje);
                txtl = objbd.Get_TXT_Cuenta_Instagram_Inactiva(lenguaje);
                vta.Elementos = lstel;
                vta.Textos = txtl;

                return vta;
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
        }


        /// <summary>
        /// Returns the view for Eliminar_Cuenta only; no account is removed by this GET.
        /// </summary>
        [HttpGet]
        public mVista Get_VTA_Eliminar_Cuenta(int lenguaje)
        {
            try
            {
                mVista vta = new mVista();
                List<mElemento> lstel = new List<mElemento>();
                List<mTexto> txtl = new List<mTexto>();
                lstel = objbd.Get_VTA_Eliminar_Cuenta(lenguaje);
                txtl = objbd.Get_TXT_Eliminar_Cuenta(lenguaje);
                vta.Elementos = lstel;
                vta.Textos = txtl;

                return vta;
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
        }


        /// <summary>
        /// Companion to the action above, with its own Eliminar_Cuenta_Motivo lookups for elements
        /// and texts.
        /// </summary>
        [HttpGet]
        public mVista Get_VTA_Eliminar_Cuenta_Motivo(int lenguaje)
        {
            try
            {
                mVista vta = new mVista();
                List<mElemento> lstel = new List<mElemento>();
                List<mTexto> txtl = new List<mTexto>();
                lstel = objbd.Get_VTA_Eliminar_Cuenta_Motivo(lenguaje);
                txtl = objbd.Get_TXT_Eliminar_Cuenta_Motivo(lenguaje);
                vta.Elementos = lstel;
                vta.Textos = txtl;

                return vta;
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
        }


        /// <summary>
        /// Serves the Pago_Fallado view. It is separate from Error_en_Pago near the top, and each
        /// reads its own data-layer pair.
        /// </summary>
        [HttpGet]
        public mVista Get_VTA_Pago_Fallado(int lenguaje)
        {
            try
            {
                mVista vta = new mVista();
                List<mElemento> lstel = new List<mElemento>();
                List<mTexto> txtl = new List<mTexto>();
                lstel = objbd.Get_VTA_Pago_Fallado(lenguaje);
                txtl = objbd.Get_TXT_Pago_Fallado(lenguaje);
                vta.Elementos = lstel;
                vta.Textos = txtl;

                return vta;
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
        }

        /// <summary>
        /// Builds the Pagar_Subscripcion view from its two lookups; no charge is made here.
        /// </summary>
        [HttpGet]
        public mVista Get_VTA_Pagar_Subscripcion(int lenguaje)
        {

            try
            {
                mVista vta = new mVista();
                List<mElemento> lstel = new List<mElemento>();
                List<mTexto> txtl = new List<mTexto>();
                lstel = objbd.Get_VTA_Pagar_Subscripcion(lenguaje);
                txtl = objbd.Get_TXT_Pagar_Subscripcion(lenguaje);
                vta.Elementos = lstel;
                vta.Textos = txtl;

                return vta;
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }

        }


        /// <summary>
        /// Returns the Ingresar_Passwd_Instagram elements and texts. The only input is the language
        /// id.
        /// </summary>
        [HttpGet]
        public mVista Get_VTA_Ingresar_Passwd_Instagram(int lenguaje)
        {
            try
            {
                mVista vta = new mVista();
                List<mElemento> lstel = new List<mElemento>();
                List<mTexto> txtl = new List<mTexto>();
                lstel = objbd.Get_VTA_Ingresar_Passwd_Instagram(lenguaje);
                txtl = objbd.Get_TXT_Ingresar_Passwd_Instagram(lenguaje);
                vta.Elementos = lstel;
                vta.Textos = txtl;

                return vta;
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
        }


        /// <summary>
        /// Serves the Evolucion_Fans view as static elements and texts. No metrics are computed by
        /// this action.
        /// </summary>
        [HttpGet]
        public mVista Get_VTA_Evolucion_Fans(int lenguaje)
        {

            try
            {
                mVista vta = new mVista();
                List<mElemento> lstel = new List<mElemento>();
                List<mTexto> txtl = new List<mTexto>();
                lstel = objbd.Get_VTA_Evolucion_Fans(lenguaje);
                txtl = objbd.Get_TXT_Evolucion_Fans(lenguaje);
                vta.Elementos = lstel;
                vta.Textos = txtl;

                return vta;
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }



        }

        /// <summary>
        /// Pairs Get_VTA_Evolucion_Empatia with Get_TXT_Evolucion_Empatia for the requested
        /// language.
        /// </summary>
        [HttpGet]
        public mVista Get_VTA_Evolucion_Empatia(int lenguaje)
        {

            try
            {
                mVista vta = new mVista();
                List<mElemento> lstel = new List<mElemento>();
                List<mTexto> txtl = new List<mTexto>();
                lstel = objbd.Get_VTA_Evolucion_Empatia(lenguaje);
                txtl = objbd.Get_TXT_Evolucion_Empatia(lenguaje);
                vta.Elementos = lstel;
                vta.Textos = txtl;

                return vta;
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }

        }


        /// <summary>
        /// The route says Interaccion with a double c, while the data layer is called
        /// Get_VTA_Interacion_Fans and Get_TXT_Interacion_Fans with a single c.
        /// </summary>
        [HttpGet]
        public mVista Get_VTA_Interaccion_Fans(int lenguaje)
        {

            try
            {
                mVista vta = new mVista();
                List<mElemento> lstel = new List<mElemento>();
                List<mTexto> txtl = new List<mTexto>();
                lstel = objbd.Get_VTA_Interacion_Fans(lenguaje);
                txtl = objbd.Get_TXT_Interacion_Fans(lenguaje);
                vta.Elementos = lstel;
                vta.Textos = txtl;

                return vta;
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
        }


        /// <summary>
        /// Returns the Engagements elements and texts from the data layer.
        /// </summary>
        [HttpGet]
        public mVista Get_VTA_Engagements(int lenguaje)
        {

            try
            {
                mVista vta = new mVista();
                List<mElemento> lstel = new List<mElemento>();
                List<mTexto> txtl = new List<mTexto>();
                lstel = objbd.Get_VTA_Engagements(lenguaje);
                txtl = objbd.Get_TXT_Engagements(lenguaje);
                vta.Elementos = lstel;
                vta.Textos = txtl;

                return vta;
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
        }



        /// <summary>
        /// Builds the Interaccion_Usuarios view. Unlike the Fans action above, its data-layer names
        /// keep the double c.
        /// </summary>
        [HttpGet]
        public mVista Get_VTA_Interaccion_Usuarios(int lenguaje)
        {

            try
            {
                mVista vta = new mVista();
                List<mElemento> lstel = new List<mElemento>();
                List<mTexto> txtl = new List<mTexto>();
                lstel = objbd.Get_VTA_Interaccion_Usuarios(lenguaje);
                txtl = objbd.Get_TXT_Interaccion_Usuarios(lenguaje);
                vta.Elementos = lstel;
                vta.Textos = txtl;

                return vta;
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
        }


        /// <summary>
        /// Serves the Origen view from its two lookups.
        /// </summary>
        [HttpGet]
        public mVista Get_VTA_Origen(int lenguaje)
        {

            try
            {

                mVista vta = new mVista();
                List<mElemento> lstel = new List<mElemento>();
                List<mTexto> txtl = new List<mTexto>();
                lstel = objbd.Get_VTA_Origen(lenguaje);
                txtl = objbd.Get_TXT_Origen(lenguaje);
                vta.Elementos = lstel;
                vta.Textos = txtl;

                return vta;
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
        }

        /// <summary>
        /// Returns the Servicios_Detenidos elements and texts. No service is stopped or queried
        /// here.
        /// </summary>
        [HttpGet]
        public mVista Get_VTA_Servicios_Detenidos(int lenguaje)
        {

            try
            {
                mVista vta = new mVista();
                List<mElemento> lstel = new List<mElemento>();
                List<mTexto> txtl = new List<mTexto>();
                lstel = objbd.Get_VTA_Servicios_Detenidos(lenguaje);
                txtl = objbd.Get_TXT_Servicios_Detenidos(lenguaje);
                vta.Elementos = lstel;
                vta.Textos = txtl;

                return vta;
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
        }
        #endregion
        #region Vista Campanas 

        /// <summary>
        /// Serves the Login view as data only; no credentials pass through this action.
        /// </summary>
        [HttpGet]
        public mVista Get_VTA_Login(int lenguaje)
        {

            try
            {

                mVista vta = new mVista();
                List<mElemento> lstel = new List<mElemento>();
                List<mTexto> txtl = new List<mTexto>();
                lstel = objbd.Get_VTA_Login(lenguaje);
                txtl = objbd.Get_TXT_Login(lenguaje);
                vta.Elementos = lstel;
                vta.Textos = txtl;

                return vta;
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }



        }


        /// <summary>
        /// Builds the Detalles_Campana view for the given language. No campaign id is taken, so the
        /// same content is returned for every campaign.
        /// </summary>
        [HttpGet]
        public mVista Get_VTA_Detalles_Campana(int lenguaje)
        {

            try
            {

                mVista vta = new mVista();
                List<mElemento> lstel = new List<mElemento>();
                List<mTexto> txtl = new List<mTexto>();
                lstel = objbd.Get_VTA_Detalles_Campana(lenguaje);
                txtl = objbd.Get_TXT_Detalles_Campana(lenguaje);
                vta.Elementos = lstel;
                vta.Textos = txtl;

                return vta;
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }



        }


        /// <summary>
        /// The route and both data-layer methods share the spelling Camapana, so the URL clients
        /// call is api/Vista/Get_VTA_Add_Camapana_Sms.
        /// </summary>
        [HttpGet]
        public mVista Get_VTA_Add_Camapana_Sms(int lenguaje)
        {

            try
            {

                mVista vta = new mVista();
                List<mElemento> lstel = new List<mElemento>();
                List<mTexto> txtl = new List<mTexto>();
                lstel = objbd.Get_VTA_Add_Camapana_Sms(lenguaje);
                txtl = objbd.Get_TXT_Add_Camapana_Sms(lenguaje);
                vta.Elementos = lstel;
                vta.Textos = txtl;

                return vta;
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }



        }


        /// <summary>
        /// Returns the Campana_Sms_Nuevo elements and texts from the data layer.
        /// </summary>
        [HttpGet]
        public mVista Get_VTA_Campana_Sms_Nuevo(int lenguaje)
        {

            try
            {

                mVista vta = new mVista();
                List<mElemento> lstel = new List<mElemento>();
                List<mTexto> txtl = new List<mTexto>();
                lstel = objbd.Get_VTA_Campana_Sms_Nuevo(lenguaje);
                txtl = objbd.Get_TXT_Campana_Sms_Nuevo(lenguaje);
                vta.Elementos = lstel;
                vta.Textos = txtl;

                return vta;
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }



        }

        /// <summary>
        /// Models.mVista resolves to the same OxygenApi.Models.mVista used elsewhere, so the
        /// response shape matches the other actions. The start-date and end-date views are separate
        /// requests with their own lookups.
        /// </summary>
        [HttpGet]
        public Models.mVista Get_VTA_Campana_Fecha_Inicio(int lenguaje)

        {

            try
            {

                mVista vta = new mVista();
                List<mElemento> lstel = new List<mElemento>();
                List<mTexto> txtl = new List<mTexto>();
                lstel = objbd.Get_VTA_Campana_Fecha_Inicio(lenguaje);
                txtl = objbd.Get_TXT_Campana_Fecha_Inicio(lenguaje);
                vta.Elementos = lstel;
                vta.Textos = txtl;

                return vta;
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }

        }

        /// <summary>
        /// End-date counterpart of the action above, reading Get_VTA_Campana_Fecha_Final and
        /// Get_TXT_Campana_Fecha_Final.
        /// </summary>
        [HttpGet]
        public Models.mVista Get_VTA_Campana_Fecha_Final(int lenguaje)

        {

            try
            {

                mVista vta = new mVista();
                List<mElemento> lstel = new List<mElemento>();
                List<mTexto> txtl = new List<mTexto>();
                lstel = objbd.Get_VTA_Campana_Fecha_Final(lenguaje);
                txtl = objbd.Get_TXT_Campana_Fecha_Final(lenguaje);
                vta.Elementos = lstel;
                vta.Textos = txtl;

                return vta;
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }

        }

        /// <summary>
        /// Serves the Confirmar_Campana_Sms view; no campaign is confirmed by this call.
        /// </summary>
        [HttpGet]
        public Models.mVista Get_VTA_Confirmar_Campana_Sms(int lenguaje)

        {

            try
            {

                mVista vta = new mVista();
                List<mElemento> lstel = new List<mElemento>();
                List<mTexto> txtl = new List<mTexto>();
                lstel = objbd.Get_VTA_Confirmar_Campana_Sms(lenguaje);
                txtl = objbd.Get_TXT_Confirmar_Campana_Sms(lenguaje);
                vta.Elementos = lstel;
                vta.Textos = txtl;

                return vta;
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }

        }

        /// <summary>
        /// Returns the Campana_Sms_no_Aprobado elements and texts for the requested language.
        /// </summary>
        [HttpGet]
        public Models.mVista Get_VTA_Campana_Sms_no_Aprobado(int lenguaje)

        {

            try
            {

                mVista vta = new mVista();
                List<mElemento> lstel = new List<mElemento>();
                List<mTexto> txtl = new List<mTexto>();
                lstel = objbd.Get_VTA_Campana_Sms_no_Aprobado(lenguaje);
                txtl = objbd.Get_TXT_Campana_Sms_no_Aprobado(lenguaje);
                vta.Elementos = lstel;
                vta.Textos = txtl;

                return vta;
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }

        }

        /// <summary>
        /// Builds the Eliminar_Campana view only; nothing is deleted here.
        /// </summary>
        [HttpGet]
        public Models.mVista Get_VTA_Eliminar_Campana(int lenguaje)

        {

            try
            {

                mVista vta = new mVista();
                List<mElemento> lstel = new List<mElemento>();
                List<mTexto> txtl = new List<mTexto>();
                lstel = objbd.Get_VTA_Eliminar_Campana(lenguaje);
                txtl = objbd.Get_TXT_Eliminar_Campana(lenguaje);
                vta.Elementos = lstel;
                vta.Textos = txtl;

                return vta;
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }

        }


        /// <summary>
        /// The route ends in _Sms while the data-layer methods end in uppercase _SMS:
        /// Get_VTA_Campana_Revisar_SMS and Get_TXT_Campana_Revisar_SMS.
        /// </summary>
        [HttpGet]
        public Models.mVista Get_VTA_Campana_Revisar_Sms(int lenguaje)

        {

            try
            {

                mVista vta = new mVista();
                List<mElemento> lstel = new List<mElemento>();
                List<mTexto> txtl = new List<mTexto>();
                lstel = objbd.Get_VTA_Campana_Revisar_SMS(lenguaje);
                txtl = objbd.Get_TXT_Campana_Revisar_SMS(lenguaje);
                vta.Elementos = lstel;
                vta.Textos = txtl;

                return vta;
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }

        }
        #endregion
        #region Vista Notificaciones

        /// <summary>
        /// Serves the Notificaciones view from its two data-layer lists. No notifications
        /// themselves are read.
        /// </summary>
        [HttpGet]
        public Models.mVista Get_VTA_Notificaciones(int lenguaje)

        {

            try
            {

                mVista vta = new mVista();
                List<mElemento> lstel = new List<mElemento>();
                List<mTexto> txtl = new List<mTexto>();
                lstel = objbd.Get_VTA_Notificaciones(lenguaje);
                txtl = objbd.Get_TXT_Notificaciones(lenguaje);
                vta.Elementos = lstel;
                vta.Textos = txtl;

                return vta;
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }

        }



        #endregion
        #region Vista Perfil
        /// <summary>
        /// The only action that takes an mLogin instead of a bare language id. Its Id_lenguaje
        /// drives the two database lookups and its User is sent to the external profile service.
        /// Under [ApiController] a complex parameter like this is inferred as coming from the
        /// request body, so the request must carry a body for its fields to bind.
        /// </summary>
        [HttpGet]
        public Models.mVista Get_VTA_Confirmacion_Perfil(Models.mLogin clients)

        {

            try
            {

                mVista vta = new mVista();
                List<mElemento> lstel = new List<mElemento>();
                List<mTexto> txtl = new List<mTexto>();
                // Both lookups use clients.Id_lenguaje, so the language is taken from the bound
                // mLogin rather than from a query value.
                lstel = objbd.Get_VTA_Confirmacion_Perfil(clients.Id_lenguaje);
                txtl = objbd.Get_TXT_Confirmacion_Perfil(clients.Id_lenguaje);


                // The base address is read from the ApiInstagramlocaldev setting, and
                // UssersProcess/GetUserInfo is appended by plain string concatenation. The
                // configured value must therefore end with a slash for the path to join correctly.
                var client = new RestClient(UtilBD.GetKeyAppsettingsjson("ApiInstagramlocaldev") + "UssersProcess/GetUserInfo");
                // The outgoing call is a POST even though this action is a GET. The header set
                // next marks the hand-built body as JSON.
                var request = new RestRequest(Method.POST);
                client.Timeout = -1;
                request.AddHeader("Content-Type", "application/json");

                // JsonConvert.ToString turns the user name into a quoted, escaped JSON string, so
                // a name containing a quote, such as ab"c, is sent as "ab\"c". A null User is sent
                // as an empty string, and the Pass field is sent as an empty string every time.
                request.AddParameter("application/json", "{\r\n \"User\": " + JsonConvert.ToString(clients.User ?? string.Empty) + ",\r\n  \"Pass\": \"\",\r\n}", ParameterType.RequestBody);


                // Execute is synchronous, so the request thread waits for the external reply. The
                // status code is not checked; only response.Content is used below.
                IRestResponse response = client.Execute(request);
                // If Content is not valid JSON, DeserializeObject throws. If Content deserializes
                // to null, for example the literal null, inf is null and the first property read
                // below throws. Both cases end in the catch at the bottom of this method.
                infoClient inf = JsonConvert.DeserializeObject<infoClient>(response.Content); //Deserializar

           
                // Each profile value is wrapped as an mElemento with a fixed Codigo, so the client
                // finds it by code, just like the database elements it sits next to.
                mElemento fotoPerfil = new mElemento()
                {
                    Codigo = "ficha_fotoperfil",
                    Descripcion = inf.PictureProfile
                };

                mElemento usuario = new mElemento()
                {
                    Codigo = "ficha_username",
                    Descripcion = inf.username

                };

                // Filled from the same inf.username as ficha_username, so both elements carry
                // identical text.
                mElemento nombre = new mElemento()
                {
                    Codigo = "ficha_nombre",
                    Descripcion = inf.username

                };

                // Numeric counts are turned into strings through System.Convert.ToString, so a
                // follower count of 1530 is sent as the Descripcion "1530".
                mElemento seguidores = new mElemento()
                {
                    Codigo = "ficha_cantidadseguidores",
                    Descripcion = System.Convert.ToString(inf.client_count_followers)

                };

                mElemento publicaciones = new mElemento()
                {
                    Codigo = "ficha_cantidadpublicaciones",
                    Descripcion = System.Convert.ToString(inf.client_count_posts)
                };


                // The list returned by objbd is reused and extended in place, not copied. If the
                // database gives 4 elements, the response holds 9, with the five profile elements
                // last in the order fotoPerfil, usuario, nombre, seguidores, publicaciones. If
                // objbd returns null, the first Add throws and the catch rethrows it.
                vta.Elementos = lstel;
                vta.Elementos.Add(fotoPerfil);
                vta.Elementos.Add(usuario);
                vta.Elementos.Add(nombre);
                vta.Elementos.Add(seguidores);
                vta.Elementos.Add(publicaciones);
                // Texts are returned exactly as the database gave them. Only the element list gets
                // the values from the external service.
                vta.Textos = txtl;

                return vta;

            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }

        }


        /// <summary>
        /// Serves the Datos_Cliente view from its two lookups, taking only a language id. No client
        /// record is read.
        /// </summary>
        [HttpGet]
        public Models.mVista Get_VTA_Datos_Cliente(int lenguaje)

        {

            try
            {

                mVista vta = new mVista();
                List<mElemento> lstel = new List<mElemento>();
                List<mTexto> txtl = new List<mTexto>();
                lstel = objbd.Get_VTA_Datos_Cliente(lenguaje);
                txtl = objbd.Get_TXT_Datos_Cliente(lenguaje);
                vta.Elementos = lstel;
                vta.Textos = txtl;

                return vta;
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }

        }




        #endregion
        #region Vista Pagos 

        /// <summary>
        /// Returns the Pago_Confirmado elements and texts. No payment is looked up or confirmed.
        /// </summary>
        [HttpGet]
        public Models.mVista Get_VTA_Pago_Confirmado(int lenguaje)

        {

            try
            {

                mVista vta = new mVista();
                List<mElemento> lstel = new List<mElemento>();
                List<mTexto> txtl = new List<mTexto>();
                lstel = objbd.Get_VTA_Pago_Confirmado(lenguaje);
                txtl = objbd.Get_TXT_Pago_Confirmado(lenguaje);
                vta.Elementos = lstel;
                vta.Textos = txtl;

                return vta;
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }

        }




        #endregion
        #region Vista Reporte de Comunidad
        /// <summary>
        /// Builds the Reporte_OK view for the requested language from its element and text lookups.
        /// </summary>
        [HttpGet]
        public Models.mVista Get_VTA_Reporte_OK(int lenguaje)

        {

            try
            {

                mVista vta = new mVista();
                List<mElemento> lstel = new List<mElemento>();
                List<mTexto> txtl = new List<mTexto>();
                lstel = objbd.Get_VTA_Reporte_OK(lenguaje);
                txtl = objbd.Get_TXT_Reporte_OK(lenguaje);
                vta.Elementos = lstel;
                vta.Textos = txtl;

                return vta;
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }

        }


        /// <summary>
        /// Serves the Texto_Reporte view. Like every action but one, it has an element list and a
        /// text list even when the view is mostly text.
        /// </summary>
        [HttpGet]
        public Models.mVista Get_VTA_Texto_Reporte(int lenguaje)

        {

            try
            {

                mVista vta = new mVista();
                List<mElemento> lstel = new List<mElemento>();
                List<mTexto> txtl = new List<mTexto>();
                lstel = objbd.Get_VTA_Texto_Reporte(lenguaje);
                txtl = objbd.Get_TXT_Texto_Reporte(lenguaje);
                vta.Elementos = lstel;
                vta.Textos = txtl;

                return vta;
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }

        }


        #endregion
        #region  Oxygen
        /// <summary>
        /// The route uses lowercase no while the data layer is named Get_VTA_Usuario_No_Existe and
        /// Get_TXT_Usuario_No_Existe. Nothing here checks whether any user exists.
        /// </summary>
        [HttpGet]
        public Models.mVista Get_VTA_Usuario_no_Existe(int lenguaje)

        {

            try
            {

                mVista vta = new mVista();
                List<mElemento> lstel = new List<mElemento>();
                List<mTexto> txtl = new List<mTexto>();
                lstel = objbd.Get_VTA_Usuario_No_Existe(lenguaje);
                txtl = objbd.Get_TXT_Usuario_No_Existe(lenguaje);
                vta.Elementos = lstel;
                vta.Textos = txtl;

                return vta;
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }

        }
        /// <summary>
        /// Returns the Password_Incorrecto elements and texts. No password is received or compared
        /// here.
        /// </summary>
        [HttpGet]
        public Models.mVista Get_VTA_Password_Incorrecto(int lenguaje)

        {

            try
            {

                mVista vta = new mVista();
                List<mElemento> lstel = new List<mElemento>();
                List<mTexto> txtl = new List<mTexto>();
                lstel = objbd.Get_VTA_Password_Incorrecto(lenguaje);
                txtl = objbd.Get_TXT_Password_Incorrecto(lenguaje);
                vta.Elementos = lstel;
                vta.Textos = txtl;

                return vta;
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }

        }
        # endregion


        /// <summary>
        /// The controller's only field and the sole source of screen content for every action
        /// above. With ASP.NET Core's default controller activation a controller instance is
        /// created per request, so each request also gets its own VistaBusquedaUserBd.
        /// </summary>
        VistaBusquedaUserBd objbd = new VistaBusquedaUserBd();
    }
}
